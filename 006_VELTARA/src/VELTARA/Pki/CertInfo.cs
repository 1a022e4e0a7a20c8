using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Asn1.X509;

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

		/// <summary>Validity period as "dd/MM/yyyy - dd/MM/yyyy".</summary>
		public string Period {
			get { return string.Format ("{0:dd/MM/yyyy} - {1:dd/MM/yyyy}", Certificate.NotBefore, Certificate.NotAfter); }
		}
	}
}
