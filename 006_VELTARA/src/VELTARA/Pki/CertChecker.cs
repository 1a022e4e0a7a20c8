/*
 * Judges one certificate at a fixed local time. Check first rejects it by its dates and unknown
 * critical extensions, then builds a chain through the certificate stores with BuildChain. It then
 * walks the chain pairwise, asking CheckRevocation about each certificate with its issuer, either
 * over OCSP or through CRLs from extra files and downloaded distribution points. The first
 * non-VALID state ends the walk and is returned. CertBase reuses the static helpers BuildChain,
 * IsSelfSigned, CrlUrls and Download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using App.Signatures;

using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace VELTARA.Pki {
	/// <summary>
	/// Checks a certificate at a given time: validity, chain to a root of the certificate stores,
	/// and revocation of every certificate of the chain by CRL (extra CRL files, and the
	/// distribution points when online checking is allowed) or by OCSP.
	/// </summary>
	public class CertChecker {
		/// <summary>
		/// BuildChain yields VALID, CERT_NOT_TRUSTED or CERT_PATH_NOT_VALID. CheckRevocation yields
		/// VALID, CERT_REVOKED, UNKNOWN, INTERNAL_ERROR or NO_REVOCATION_SERVICES_COVERED, and
		/// Check turns CERT_REVOKED into CERT_ISSUER_REVOKED above the first certificate.
		/// </summary>
		public const int VALID = 0;
		public const int INTERNAL_ERROR = 1;
		public const int NO_REVOCATION_SERVICES_COVERED = 2;
		public const int NOT_COVERED = 3;
		public const int CERT_ISSUER_REVOKED = 4;
		public const int CERT_NOT_YET_VALID = 5;
		public const int CERT_EXPIRED = 6;
		public const int CERT_HAS_UNSUPPORTED_CRITICAL_EXTENSION = 7;
		public const int CERT_REVOKED = 8;
		public const int UNKNOWN = 9;
		public const int CERT_PATH_NOT_VALID = 10;
		public const int CERT_NOT_TRUSTED = 11;

		/// <summary>
		/// These stores are searched in both the CurrentUser and LocalMachine locations. Only
		/// certificates from the Root stores count as trust anchors.
		/// </summary>
		private static readonly StoreName[] ChainStores = { StoreName.Root, StoreName.CertificateAuthority, StoreName.AddressBook, StoreName.My };
		/// <summary>
		/// A critical extension whose OID is not listed here makes Check fail before any chain work
		/// is done.
		/// </summary>
		private static readonly string[] SupportedCriticalExtensions = {
			X509Extensions.KeyUsage.Id, X509Extensions.BasicConstraints.Id, X509Extensions.ExtendedKeyUsage.Id,
			X509Extensions.CertificatePolicies.Id, X509Extensions.SubjectAlternativeName.Id, X509Extensions.IssuerAlternativeName.Id,
			X509Extensions.NameConstraints.Id, X509Extensions.PolicyConstraints.Id, X509Extensions.PolicyMappings.Id,
			X509Extensions.InhibitAnyPolicy.Id, X509Extensions.CrlDistributionPoints.Id,
			X509Extensions.AuthorityKeyIdentifier.Id, X509Extensions.SubjectKeyIdentifier.Id };

		private readonly X509Certificate2 certificate;
		private readonly DateTime checkingTime;
		private readonly bool checkingRevokedBefore;
		private readonly bool checkingSuspended;
		private readonly X509Certificate2Collection extraCertificates;

		/// <param name="checkingRevokedBefore">a revocation counts only when it happened before the checking time</param>
		/// <param name="checkingSuspended">a suspension (certificate hold) counts as a revocation</param>
		/// <param name="extraCertificates">certificates that may complete the chain besides the stores; may be null</param>
		public CertChecker (X509Certificate2 certificate, DateTime checkingTime, bool checkingRevokedBefore,
			bool checkingSuspended, X509Certificate2Collection extraCertificates) {
			this.certificate = certificate;
			this.checkingTime = checkingTime;
			this.checkingRevokedBefore = checkingRevokedBefore;
			this.checkingSuspended = checkingSuspended;
			this.extraCertificates = extraCertificates;
		}

		public WebProxy Proxy { get; set; }
		public bool CheckingViaOcsp { get; set; }
		public bool OnlineCheckingAllowed { get; set; }
		public string[] AdditionalCRLs { get; set; }

		public int Check () {
			// The certificate's dates are converted to local time, so checkingTime is treated as a
			// local time.
			X509Certificate cert = new X509CertificateParser ().ReadCertificate (certificate.RawData);
			if (checkingTime < cert.NotBefore.ToLocalTime ())
				return CERT_NOT_YET_VALID;
			if (checkingTime > cert.NotAfter.ToLocalTime ())
				return CERT_EXPIRED;
			foreach (string oid in cert.GetCriticalExtensionOids ()) {
				if (Array.IndexOf (SupportedCriticalExtensions, oid) < 0)
					return CERT_HAS_UNSUPPORTED_CRITICAL_EXTENSION;
			}
			List<X509Certificate> chain = new List<X509Certificate> ();
			int state = BuildChain (cert, checkingTime, extraCertificates, chain);
			// Example: chain [leaf, intermediate, root]. If the intermediate is reported revoked
			// at i = 1, the state becomes CERT_ISSUER_REVOKED. A failed BuildChain skips the loop
			// and its state is returned as is.
			for (int i = 0; state == VALID && i < chain.Count - 1; i++) {
				state = CheckRevocation (chain [i], chain [i + 1]);
				if (state == CERT_REVOKED && i > 0)
					state = CERT_ISSUER_REVOKED;
			}
			return state;
		}

		private int CheckRevocation (X509Certificate cert, X509Certificate issuer) {
			// With OCSP on, CRLs are not consulted at all. Good maps to VALID, revoked to
			// CERT_REVOKED and unknown to UNKNOWN. Any exception gives INTERNAL_ERROR.
			if (CheckingViaOcsp) {
				try {
					Mode status = new OcspClient { Proxy = Proxy }.GetCertificateStatus (cert, issuer);
					return status == Mode.Primary ? VALID : status == Mode.Secondary ? CERT_REVOKED : UNKNOWN;
				} catch {
					return INTERNAL_ERROR;
				}
			}

			List<X509Crl> crls = new List<X509Crl> ();
			X509CrlParser parser = new X509CrlParser ();
			// Unreadable or unparsable extra CRL files are skipped silently.
			foreach (string path in AdditionalCRLs ?? new string[0]) {
				try {
					crls.Add (parser.ReadCrl (File.ReadAllBytes (path)));
				} catch { }
			}
			bool downloadFailed = false;
			// Every distribution point is tried even after a failure; a failed download is only
			// remembered for the final decision.
			if (OnlineCheckingAllowed) {
				foreach (string url in CrlUrls (cert)) {
					try {
						crls.Add (parser.ReadCrl (Download (url, Proxy)));
					} catch {
						downloadFailed = true;
					}
				}
			}

			bool covered = false;
			foreach (X509Crl crl in crls) {
				// A CRL counts only when its issuer name matches the issuer's subject and its
				// signature verifies with the issuer's key. The null check covers a parser that
				// yields no CRL.
				if (crl == null || !crl.IssuerDN.Equivalent (issuer.SubjectDN))
					continue;
				try {
					crl.Verify (issuer.GetPublicKey ());
				} catch {
					continue;
				}
				// The certificate is covered as soon as one valid CRL from its issuer is found,
				// even when that CRL does not list it.
				covered = true;
				X509CrlEntry entry = crl.GetRevokedCertificate (cert.SerialNumber);
				if (entry == null)
					continue;
				// With checkingRevokedBefore set, a revocation dated after checkingTime is
				// ignored. Example: revoked on the 10th and checked as of the 5th, the entry is
				// skipped.
				if (checkingRevokedBefore && entry.RevocationDate.ToLocalTime () > checkingTime)
					continue;
				if (!checkingSuspended && IsSuspension (entry))
					continue;
				return CERT_REVOKED;
			}
			// When no valid CRL covers the certificate, any failed download makes the result
			// INTERNAL_ERROR. Otherwise it is NO_REVOCATION_SERVICES_COVERED.
			if (!covered)
				return downloadFailed ? INTERNAL_ERROR : NO_REVOCATION_SERVICES_COVERED;
			return VALID;
		}

		private static bool IsSuspension (X509CrlEntry entry) {
			// The reason code extension is an octet string wrapping a DER ENUMERATED. An entry
			// without one is never treated as a suspension.
			Asn1OctetString reason = entry.GetExtensionValue (X509Extensions.ReasonCode);
			return reason != null
				&& DerEnumerated.GetInstance (Asn1Object.FromByteArray (reason.GetOctets ())).IntValueExact == CrlReason.CertificateHold;
		}

		/// <summary>
		/// Fills chain with the certificate and its issuers up to a self-signed one, taken from the
		/// CurrentUser and LocalMachine stores and the extra certificates. The top must be in a Root store.
		/// </summary>
		internal static int BuildChain (X509Certificate cert, DateTime time, X509Certificate2Collection extra, List<X509Certificate> chain) {
			// candidates holds every store and extra certificate, roots included. roots lists only
			// the Root store ones, for the trust test at the end.
			List<X509Certificate> candidates = new List<X509Certificate> ();
			List<X509Certificate> roots = new List<X509Certificate> ();
			X509CertificateParser parser = new X509CertificateParser ();
			foreach (StoreLocation location in new [] { StoreLocation.CurrentUser, StoreLocation.LocalMachine }) {
				foreach (StoreName name in ChainStores) {
					X509Store store = new X509Store (name, location);
					// A store that cannot be opened or read is skipped; Close runs either way.
					try {
						store.Open (OpenFlags.ReadOnly);
						foreach (X509Certificate2 c in store.Certificates) {
							candidates.Add (parser.ReadCertificate (c.RawData));
							if (name == StoreName.Root)
								roots.Add (candidates [candidates.Count - 1]);
						}
					} catch {
					} finally {
						store.Close ();
					}
				}
			}
			// Extra certificates can complete the chain but never act as its trusted top.
			foreach (X509Certificate2 c in extra ?? new X509Certificate2Collection ())
				candidates.Add (parser.ReadCertificate (c.RawData));

			chain.Add (cert);
			X509Certificate current = cert;
			// Each step takes the first candidate whose subject matches the current issuer name
			// and whose key verifies the current signature. A self-signed cert leaves the chain as
			// just itself.
			while (!IsSelfSigned (current)) {
				X509Certificate issuer = candidates.Find (c => c.SubjectDN.Equivalent (current.IssuerDN) && IsSignedBy (current, c));
				if (issuer == null)
					return CERT_NOT_TRUSTED;
				// A certificate met twice would loop forever, so it ends the walk. Issuers must be
				// valid at the given time; the starting certificate's dates are not checked here.
				if (chain.Contains (issuer) || !issuer.IsValid (time.ToUniversalTime ()))
					return CERT_PATH_NOT_VALID;
				chain.Add (issuer);
				current = issuer;
			}
			// The self-signed top must have come from a Root store. A self-signed certificate
			// found only in other stores or the extras gives CERT_NOT_TRUSTED.
			return roots.Contains (current) ? VALID : CERT_NOT_TRUSTED;
		}

		internal static bool IsSelfSigned (X509Certificate cert) {
			// A matching name alone is not enough; the certificate must also verify with its own
			// key.
			return cert.SubjectDN.Equivalent (cert.IssuerDN) && IsSignedBy (cert, cert);
		}

		private static bool IsSignedBy (X509Certificate cert, X509Certificate issuer) {
			// Verify throws on any mismatch or bad key, and every exception reads as not signed.
			try {
				cert.Verify (issuer.GetPublicKey ());
				return true;
			} catch {
				return false;
			}
		}

		/// <summary>The URLs of the certificate's CRL distribution points.</summary>
		internal static List<string> CrlUrls (X509Certificate cert) {
			List<string> urls = new List<string> ();
			// A certificate without the distribution points extension yields an empty list.
			Asn1OctetString value = cert.GetExtensionValue (X509Extensions.CrlDistributionPoints);
			if (value == null)
				return urls;
			foreach (DistributionPoint point in CrlDistPoint.GetInstance (Asn1Object.FromByteArray (value.GetOctets ())).GetDistributionPoints ()) {
				// Only points given as a full name are used, and within them only URI names, so
				// relative names and other name kinds are skipped.
				if (point.DistributionPointName == null || point.DistributionPointName.PointType != DistributionPointName.FullName)
					continue;
				foreach (GeneralName name in GeneralNames.GetInstance (point.DistributionPointName.Name).GetNames ()) {
					if (name.TagNo == GeneralName.UniformResourceIdentifier)
						urls.Add (DerIA5String.GetInstance (name.Name).GetString ());
				}
			}
			return urls;
		}

		internal static byte[] Download (string url, WebProxy proxy) {
			// Without a proxy the WebClient keeps its default proxy. DownloadData throws on
			// failure, and callers catch it.
			using (WebClient client = new WebClient ()) {
				if (proxy != null)
					client.Proxy = proxy;
				return client.DownloadData (url);
			}
		}
	}
}
