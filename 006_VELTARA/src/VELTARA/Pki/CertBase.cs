/*
 * Wraps a .NET certificate and judges it at TimeChecking with BouncyCastle. CertChecking parses
 * it, checks its dates and builds a chain through CertChecker.BuildChain. When CrlUrl is set, it
 * then checks each certificate of the chain against its issuer's CRL. CRLs are cached as files
 * named after the last path segment of the first CRL URL, and are downloaded again when the file
 * is missing, fails verification against the issuer or is out of date. Parse converts the
 * certificate anew on each call, so getters such as CN and SelfSigned reparse it every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace VELTARA.Pki {
	public class CertBase {
		private readonly X509Certificate2 certificate;

		public CertBase (X509Certificate2 certificate) {
			this.certificate = certificate;
			// Defaults to the local time of construction; set it before CertChecking to judge at
			// another moment.
			TimeChecking = DateTime.Now;
		}

		public X509Certificate2 Certificate {
			get { return certificate; }
		}

		/// <summary>
		/// Returns the flags of the first key usage extension found. None is returned both when
		/// there is no such extension and when the extension sets no flags.
		/// </summary>
		public X509KeyUsageFlags KeyUsages {
			get {
				foreach (System.Security.Cryptography.X509Certificates.X509Extension extension in certificate.Extensions) {
					X509KeyUsageExtension keyUsage = extension as X509KeyUsageExtension;
					if (keyUsage != null)
						return keyUsage.KeyUsages;
				}
				return X509KeyUsageFlags.None;
			}
		}

		public bool SelfSigned {
			get { return CertChecker.IsSelfSigned (Parse ()); }
		}

		/// <summary>The subject's common name, or an empty string.</summary>
		public string CN {
			get { return FirstValue (Parse ().SubjectDN, X509Name.CN); }
		}

		/// <summary>The time at which CertChecking judges the certificate.</summary>
		public DateTime TimeChecking { get; set; }

		public WebProxy Proxy { get; set; }

		/// <summary>CRL address used when the distribution point can't be downloaded; null turns CRL checking off.</summary>
		public string CrlUrl { get; set; }

		/// <summary>
		/// 0 valid, 1 CRL not downloaded, 2 CRL not found, 3 CRL invalid, 4 CRL out of date,
		/// 5 revoked, 6 certificate format invalid, 7 not valid at the time, 8 certification path error,
		/// 9 not checked.
		/// </summary>
		public int CertChecking () {
			X509Certificate cert;
			try {
				cert = Parse ();
			} catch {
				return 6;
			}
			// Any exception after parsing, from chain building, file access or CRL handling, turns
			// into 9 rather than escaping.
			try {
				if (!cert.IsValid (TimeChecking.ToUniversalTime ()))
					return 7;
				List<X509Certificate> chain = new List<X509Certificate> ();
				if (CertChecker.BuildChain (cert, TimeChecking, null, chain) != CertChecker.VALID)
					return 8;
				if (string.IsNullOrEmpty (CrlUrl))
					return 0;
				// Each certificate is checked against the next one, which issued it; the top of
				// the chain is not checked itself. Example: chain [leaf, intermediate, root] runs
				// leaf/intermediate, then intermediate/root, and stops at the first non-zero
				// state.
				for (int i = 0; i < chain.Count - 1; i++) {
					int state = CheckCrl (chain [i], chain [i + 1]);
					if (state != 0)
						return state;
				}
				return 0;
			} catch {
				return 9;
			}
		}

		/// <summary>Checks the certificate against its issuer's CRL, kept in VELTARAUtiles.CrlDirectory.</summary>
		private int CheckCrl (X509Certificate cert, X509Certificate issuer) {
			List<string> urls = CertChecker.CrlUrls (cert);
			urls.Add (CrlUrl);
			string directory = VELTARAUtiles.CrlDirectory ?? Path.GetTempPath ();
			Directory.CreateDirectory (directory);
			// CrlUrl is appended last, so urls[0] is the first distribution point when the
			// certificate has one, and CrlUrl otherwise. Two certificates whose URLs end in the
			// same file name share one cache file.
			string path = Path.Combine (directory, Path.GetFileName (new Uri (urls [0]).AbsolutePath));

			X509Crl crl = File.Exists (path) ? ReadCrl (path, issuer) : null;
			// A cached file is reused only when it parses, verifies with the issuer's key and is
			// not out of date; otherwise it is downloaded again.
			if (crl == null || OutOfDate (crl)) {
				byte[] data = null;
				// The first URL that downloads wins, so distribution points are tried before
				// CrlUrl. The proxy is used only when it is set and ProxyTesting accepts it.
				foreach (string url in urls) {
					try {
						data = CertChecker.Download (url, Proxy != null && VELTARAUtiles.ProxyTesting (Proxy) ? Proxy : null);
						break;
					} catch { }
				}
				if (data == null)
					return 1;
				File.WriteAllBytes (path, data);
				try {
					// Any exception while parsing or re-encoding the new bytes gives 2.
					new X509CrlParser ().ReadCrl (data).GetEncoded ();
				} catch {
					return 2;
				}
				// The CRL is read back from the written file, this time with the issuer's
				// signature checked; a failure gives 3.
				crl = ReadCrl (path, issuer);
				if (crl == null)
					return 3;
			}
			if (OutOfDate (crl))
				return 4;
			X509CrlEntry entry = crl.GetRevokedCertificate (cert.SerialNumber);
			// A revocation dated after TimeChecking does not count, so a certificate revoked later
			// is still valid at the checking time.
			if (entry == null || entry.RevocationDate.ToLocalTime () > TimeChecking)
				return 0;
			return 5;
		}

		/// <summary>The CRL in the file when it is signed by the issuer, else null.</summary>
		private bool OutOfDate (X509Crl crl) {
			// A CRL without a next update time always counts as out of date. A fresh download can
			// also be stale, which gives 4.
			return crl.NextUpdate == null || crl.NextUpdate.Value.ToLocalTime () < TimeChecking;
		}

		private static X509Crl ReadCrl (string path, X509Certificate issuer) {
			try {
				X509Crl crl = new X509CrlParser ().ReadCrl (File.ReadAllBytes (path));
				crl.Verify (issuer.GetPublicKey ());
				return crl;
			} catch {
				return null;
			}
		}

		/// <summary>
		/// Exceptions from parsing propagate; CertChecking maps them to 6.
		/// </summary>
		protected X509Certificate Parse () {
			return new X509CertificateParser ().ReadCertificate (certificate.RawData);
		}

		protected static string FirstValue (X509Name name, Org.BouncyCastle.Asn1.DerObjectIdentifier oid) {
			IList<string> values = Values (name, oid);
			return values.Count > 0 ? values [0] : string.Empty;
		}

		/// <summary>
		/// Values come back in the order they appear in the name. An empty list means the attribute
		/// is absent.
		/// </summary>
		protected static IList<string> Values (X509Name name, Org.BouncyCastle.Asn1.DerObjectIdentifier oid) {
			List<string> values = new List<string> ();
			foreach (object value in name.GetValueList (oid))
				values.Add (value.ToString ());
			return values;
		}

		public override string ToString () {
			return CN;
		}
	}
}
