/*
 * Verifies a CMS/PKCS#7 signature whose content is either detached and supplied separately or
 * embedded, then checks the signer's and the timestamp authority's certificates. Verify must run
 * first. It parses the signature, confirms the content, and stores the signer certificate and
 * signing time. If a signature timestamp is present, it also stores that timestamp's certificate
 * and time. CheckSignedCert and CheckTsaCert read those fields, pass a certificate and a checking
 * time to CertChecker, and turn its status code into an exception, so every failure is reported by
 * throwing.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.Security.Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using System.Security.Cryptography.Pkcs;
using App.Signatures;

using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using ContentInfo = System.Security.Cryptography.Pkcs.ContentInfo;

namespace VELTARA.Pki.Cms {
	public class CmsVerifier {
		private bool allowedOnlineChecking;
		private string[] additionalCRLs;
		private byte[] signedContent;
		private byte[] content;
		private bool detached;

		private WebProxy proxy = null;
		private DateTime signingTime;
		private X509Certificate2 signingCert;
		private DateTime tsaTime;
		private X509Certificate2 tsaCert;
		private bool embeddedTimestamp;

		/// <summary>
		/// Only the signature bytes and the mode are set here; in detached mode Content must be
		/// assigned before Verify, which otherwise throws.
		/// </summary>
		public CmsVerifier (byte[] signature, bool detached) {
			this.signedContent = signature;
			this.detached = detached;
		}

		public bool AllowedOnlineChecking {
			get { return allowedOnlineChecking; }
			set { allowedOnlineChecking = value; }
		}

		public string[] AdditionalCRLs {
			get { return additionalCRLs; }
			set { additionalCRLs = value; }
		}

		public byte[] SignedContent {
			get { return signedContent; }
			set { signedContent = value; }
		}

		/// <summary>
		/// The caller supplies this for detached signatures; for embedded ones Verify overwrites it
		/// with the content taken from the signature.
		/// </summary>
		public byte[] Content {
			get { return content; }
			set { content = value; }
		}

		public bool Detached {
			get { return detached; }
			set { detached = value; }
		}

		public WebProxy Proxy {
			get { return proxy; }
			set { proxy = value; }
		}

		public DateTime SigningTime {
			get { return signingTime; }
		}

		public X509Certificate2 SignerCertificate {
			get { return signingCert; }
		}

		public DateTime TsaTime {
			get { return tsaTime; }
		}

		public X509Certificate2 TsaCertificate {
			get { return tsaCert; }
		}

		public bool EmbeddedTimestamp {
			get { return embeddedTimestamp; }
		}

		public void Verify () {
			if (signedContent == null)
				throw new Exception ("Signature is null");
			if (detached && content == null)
				throw new Exception ("Content is missing");

			// Check PKCS#7 signed data format
			CmsSignedData signedData = null;
			// Any parse error is replaced by one message saying the input is not PKCS#7 signed
			// data.
			try {
				signedData = new CmsSignedData (signedContent);
			} catch {
				throw new Exception ("Input file does not contain a valid PKCS7 signed data.");
			}

			// Check content of signature file
			if (detached) {
				// The true argument marks the signature as detached, so SignedCms hashes the
				// supplied content; CheckSignature(true) checks the signature value only, and
				// certificate validity is left to CheckSignedCert.
				SignedCms verifier = new SignedCms (new ContentInfo (content), true);
				byte[] bytes = signedData.GetEncoded ();
				verifier.Decode (bytes);
				try {
					verifier.CheckSignature (true);
				} catch {
					throw new VELTARAException ("Content has been modified!", VELTARAExceptionCode.ContentModified);
				}
			}

			SignerInformationStore signers = signedData.GetSignerInfos ();
			IX509Store certStore = signedData.GetCertificates ("Collection");
			// Only the first signer is handled, because every path through the loop body ends in
			// break, return or a throw.
			foreach (SignerInformation signerInfo in signers.GetSigners()) {
				X509Certificate bouncyCert = null;
				try {
					bouncyCert = GetCertificate (signerInfo, certStore);
					// GetCertificate returns null when nothing matches; dereferencing that null
					// lands in this catch and becomes the "Cannot find signer certificate" error.
					signingCert = new X509Certificate2 (bouncyCert.GetEncoded ());
				} catch {
					throw new Exception ("Cannot find signer certificate");
				}

				// If content is embedded in signature
				if (detached == false) {
					bool ret = false;
					try {
						ret = signerInfo.Verify (bouncyCert);
						// Reading the embedded content after verification lets the Content
						// property hand it to the caller.
						content = (byte[])signedData.SignedContent.GetContent ();
					} catch {
						throw new VELTARAException ("Content has been modified!", VELTARAExceptionCode.ContentModified);
					}
					if (!ret)
						throw new VELTARAException ("Content has been modified!", VELTARAExceptionCode.ContentModified);
				}

				// Get signingTime attribute
				Org.BouncyCastle.Asn1.Cms.Attribute signingTimeAttr;
				try {
					signingTimeAttr = signerInfo.SignedAttributes [CmsAttributes.SigningTime];
					// The attribute is required, so a missing one throws; Asn1Time returns
					// DateTime.MinValue instead of throwing when the value is neither UTCTime nor
					// GeneralizedTime.
					signingTime = Asn1Time (signingTimeAttr.AttrValues [0]).ToLocalTime ();
				} catch {
					throw new Exception ("Cannot get signingTime attribute");
				}

				// Check if the signature is signed with timestamp
				// XAdES timestamp
				TimeStampToken tsToken = GetXadesTimestamp (signerInfo);
				// Reset for each signer so that a signature without a timestamp reports false.
				embeddedTimestamp = false;
				if (tsToken == null) {
					break;
				}
				embeddedTimestamp = true;
				byte[] tsaImprint = tsToken.TimeStampInfo.GetMessageImprintDigest ();
				byte[] signerHash;
				try {
					// The timestamp must cover the signer's signature value, which is hashed with
					// the algorithm named in the token's imprint and compared byte for byte; an
					// unknown algorithm OID is reported as a mismatch.
					signerHash = Org.BouncyCastle.Security.DigestUtilities.CalculateDigest (tsToken.TimeStampInfo.MessageImprintAlgOid, signerInfo.GetSignature ());
				} catch {
					throw new Exception ("Timestamp imprint doesn't match");
				}
				if (!Org.BouncyCastle.Utilities.Arrays.AreEqual (tsaImprint, signerHash)) {
					throw new Exception ("Timestamp imprint doesn't match");
				}

				// Get tsa certificate
				ICollection tsaSigners = tsToken.ToCmsSignedData().GetSignerInfos().GetSigners();
				IX509Store tsCertStore = tsToken.GetCertificates("Collection");
				// Only the first TSA signer decides: a verified signature breaks out of the loop
				// and a failed one throws.
				foreach (SignerInformation tsSignerInfo in tsaSigners) {
					X509Certificate bouncyTsaCert = null;
					try {
						bouncyTsaCert = GetCertificate (tsSignerInfo, tsCertStore);
						tsaCert = new X509Certificate2 (bouncyTsaCert.GetEncoded ());
						// GenTime is the time the timestamp authority asserts, converted to local
						// time to match signingTime.
						tsaTime = tsToken.TimeStampInfo.GenTime.ToLocalTime ();
					} catch {
						throw new Exception ("Cannot find tsa certificate");
					}

					if (tsSignerInfo.Verify (bouncyTsaCert)) {
						break;
					} else {
						throw new Exception ("Tsa certificate could not be verified!");
					}
				}
				return;
			}
		}

		public void CheckSignedCert () {
			// A set tsaTime lets the timestamp fix when signing happened; otherwise the check
			// falls back to the signer-claimed signingTime. For example, a signing attribute of
			// 10:00 and a token GenTime of 10:02 gives a check at 10:02.
			DateTime checkingTime = (tsaTime == DateTime.MinValue) ? signingTime : tsaTime;
			// OCSP checking is switched off here, and OnlineCheckingAllowed mirrors
			// AllowedOnlineChecking.
			CertChecker certChecker = new CertChecker (signingCert, checkingTime, true, false, null) { 
				Proxy = proxy, CheckingViaOcsp = false,
				OnlineCheckingAllowed = allowedOnlineChecking, AdditionalCRLs = additionalCRLs };
			int state = certChecker.Check ();
			switch (state) {
				case CertChecker.CERT_EXPIRED:
					throw new CertificateException ("Certificate expired");
				case CertChecker.CERT_HAS_UNSUPPORTED_CRITICAL_EXTENSION:
					throw new CertificateException ("Certificate has unsupported critical extension");
				case CertChecker.CERT_ISSUER_REVOKED:
					throw new CertificateException ("Certificate revoked");
				case CertChecker.CERT_NOT_YET_VALID:
					throw new CertificateException ("Certificate not yet valid");
				case CertChecker.CERT_PATH_NOT_VALID:
					throw new CertificateException ("Certificate path not valid");
				case CertChecker.CERT_REVOKED:
					throw new CertificateException ("Certificate revoked");
				case CertChecker.INTERNAL_ERROR:
					throw new Exception ("Cannot connect to online service or data corruption!");
				case CertChecker.NO_REVOCATION_SERVICES_COVERED:
					throw new Exception ("Cannot check certificate via OCSP, No CRLs left");
				case CertChecker.CERT_NOT_TRUSTED:
					throw new CertificateException (ResourceStrings.ReadString (754));
				case CertChecker.NOT_COVERED:
					throw new Exception ("Server does not cover the certificate!");
				case CertChecker.UNKNOWN:
					throw new Exception ("Cannot check certificate!");
				// Any status not listed returns without throwing.
				default:
					break;
			}
		}

		public void CheckTsaCert () {
			// The TSA certificate and time exist only after Verify has found a timestamp, so this
			// guard enforces that order.
			if (embeddedTimestamp == false)
				throw new Exception ("The timestamp is not embedded");
			// Unlike the signer check, there is no fallback: the TSA certificate is judged at the
			// timestamp's own time.
			DateTime checkingTime = tsaTime;
			CertChecker certChecker = new CertChecker (tsaCert, checkingTime, true, false, null) { 
				Proxy = proxy, CheckingViaOcsp = false, 
				OnlineCheckingAllowed = allowedOnlineChecking, AdditionalCRLs = additionalCRLs };
			int state = certChecker.Check ();
			switch (state) {
				case CertChecker.CERT_EXPIRED:
					throw new CertificateException ("Certificate expired");
				case CertChecker.CERT_HAS_UNSUPPORTED_CRITICAL_EXTENSION:
					throw new CertificateException ("Certificate has unsupported critical extension");
				case CertChecker.CERT_ISSUER_REVOKED:
					throw new CertificateException ("Certificate revoked");
				case CertChecker.CERT_NOT_YET_VALID:
					throw new CertificateException ("Certificate not yet valid");
				case CertChecker.CERT_PATH_NOT_VALID:
					throw new CertificateException ("Certificate path not valid");
				case CertChecker.CERT_REVOKED:
					throw new CertificateException ("Certificate revoked");
				case CertChecker.INTERNAL_ERROR:
					throw new Exception ("Cannot connect to online service or data corruption!");
				case CertChecker.NO_REVOCATION_SERVICES_COVERED:
					throw new Exception ("Cannot check certificate via OCSP, No CRLs left");
				case CertChecker.CERT_NOT_TRUSTED:
					throw new CertificateException (ResourceStrings.ReadString (754));
				case CertChecker.NOT_COVERED:
					throw new Exception ("Server does not cover the certificate!");
				case CertChecker.UNKNOWN:
					throw new Exception ("Cannot check certificate!");
				default:
					break;
			}
		}

		/// <summary>
		/// Looks up the certificate by the issuer and serial number taken from SignerID; with
		/// several matches the first is returned, and with none the result is null.
		/// </summary>
		private X509Certificate GetCertificate (SignerInformation info, IX509Store certStore) {
			X509Certificate cert = null;

			X509CertStoreSelector selector = new X509CertStoreSelector ();
			selector.Issuer = ((X509CertStoreSelector)info.SignerID).Issuer;
			selector.SerialNumber = ((X509CertStoreSelector)info.SignerID).SerialNumber;
			IList matches = new ArrayList (certStore.GetMatches(selector));
			if (matches.Count > 0) {
				cert = (X509Certificate)matches [0];
			}
			return cert;
		}

		/// <summary>
		/// Tries UTCTime first, whose two-digit year is expanded to a full year, then
		/// GeneralizedTime, and returns DateTime.MinValue if both fail.
		/// </summary>
		private DateTime Asn1Time (Asn1Encodable time) {
			try {
				return DerUtcTime.GetInstance (time).ToAdjustedDateTime ();
			} catch { }
			try {
				return DerGeneralizedTime.GetInstance (time).ToDateTime ();
			} catch { }
			return DateTime.MinValue;
		}

		private TimeStampToken GetXadesTimestamp (SignerInformation signerInfo) {
			// Get signatureTimeStampToken unsigned attribute
			Org.BouncyCastle.Asn1.Cms.Attribute tsAttribute = signerInfo.UnsignedAttributes?[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
			if (tsAttribute == null)
				return null;
			try {
				// Only the first attribute value is used; it is re-encoded and parsed as CMS
				// signed data, and any failure becomes the "Cannot get timestamp token" error.
				return new TimeStampToken (new CmsSignedData (((Asn1Encodable)tsAttribute.AttrValues [0].ToAsn1Object()).GetEncoded()));
			} catch {
				throw new Exception ("Cannot get timestamp token");
			}
		}
	}
}
