using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509.Extension;

namespace VELTARA.Pki {
	/// <summary>Display information of a certificate.</summary>
	public class CertInfo : CertBase {
		public CertInfo (X509Certificate2 certificate) : base (certificate) {
		}

		public CertInfo (byte[] rawData) : this (new X509Certificate2 (rawData)) {
		}

		public X509Certificate2 X509 {
			get { return Certificate; }
		}

		public string CommonName {
			get { return CN; }
		}

		/// <summary>The issuer's common name.</summary>
		public string Issuer {
			get { return FirstValue (Parse ().IssuerDN, X509Name.CN); }
		}

		/// <summary>The issuer's distinguished name.</summary>
		public string IssuerName {
			get { return Certificate.Issuer; }
		}

		public string O {
			get { return FirstValue (Parse ().SubjectDN, X509Name.O); }
		}

		public IList<string> OUs {
			get { return Values (Parse ().SubjectDN, X509Name.OU); }
		}

		/// <summary>The subject's e-mail address (alternative name, else the E= part), or an empty string.</summary>
		public string Email {
			get {
				string email = Certificate.GetNameInfo (X509NameType.EmailName, false);
				return email ?? string.Empty;
			}
		}

		/// <summary>
		/// The name the certificate lists compare: "CN", or "CN&lt;value&gt;" where value is the text of the subject
		/// alternative names (one "kind=names" line a kind, in Hashtable order, directory names as OID=hex bytes)
		/// after its last '='.
		/// </summary>
		public override string ToString () {
			Hashtable kinds = new Hashtable ();
			Asn1OctetString extension = Parse ().GetExtensionValue (X509Extensions.SubjectAlternativeName);
			if (extension != null)
				foreach (GeneralName name in GeneralNames.GetInstance (X509ExtensionUtilities.FromExtensionValue (extension)).GetNames ()) {
					string kind = name.TagNo == GeneralName.Rfc822Name ? "RFC822 Name" : name.TagNo == GeneralName.DnsName ? "DNS Name"
						: name.TagNo == GeneralName.UniformResourceIdentifier ? "URI" : name.TagNo == GeneralName.DirectoryName ? "Directory Name" : null;
					string value = kind == "Directory Name" ? DirectoryText (X509Name.GetInstance (name.Name)) : kind != null ? name.Name.ToString () : "";
					if (value.Length > 0)
						kinds [kind] = kinds.ContainsKey (kind) ? kinds [kind] + "," + value : value;
				}
			StringBuilder text = new StringBuilder ();
			foreach (object kind in kinds.Keys)
				text.Append (kind).Append ('=').Append (kinds [kind]).Append ("\r\n");
			string names = text.ToString ();
			names = names.Substring (names.LastIndexOf ('=') + 1).Replace ("\r", "").Replace ("\n", "");
			return names.Length == 0 ? CN : CN + "<" + names + ">";
		}

		private static string DirectoryText (X509Name name) {
			List<string> parts = new List<string> ();
			for (int i = 0; i < name.GetOidList ().Count; i++) {
				StringBuilder hex = new StringBuilder ();
				foreach (byte b in Encoding.UTF8.GetBytes (name.GetValueList () [i].ToString ()))
					hex.Append (b.ToString ("x")).Append (' ');
				parts.Add (name.GetOidList () [i] + "=" + hex);
			}
			return string.Join (", ", parts);
		}

		/// <summary>Validity period as "dd/MM/yyyy - dd/MM/yyyy".</summary>
		public string Period {
			get { return string.Format ("{0:dd/MM/yyyy} - {1:dd/MM/yyyy}", Certificate.NotBefore, Certificate.NotAfter); }
		}
	}
}
