// Stand-in for iTextSharp 5, written from the callers, handing on to iTextSharp.LGPLv2.Core and BouncyCastle.
// iTextSharp.text.pdf.security.PdfPKCS7: a signature read from a PDF, given back in BouncyCastle 1.9 objects
// (the package works in BouncyCastle 2, so certificates, tokens and OCSP answers cross over as DER bytes).
extern alias lgpl;
extern alias bc2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using L = lgpl::iTextSharp.text.pdf;
using B2 = bc2::Org.BouncyCastle.X509.X509Certificate;

namespace iTextSharp.text.pdf.security
{
    public class PdfPKCS7
    {
        private readonly L.PdfPkcs7 inner;          // a PKCS#7 / CAdES signature, read by the package
        private readonly TimeStampToken tspToken;   // a document timestamp (ETSI.RFC3161), read here
        private readonly byte[] tspData;
        private X509Certificate[] certificates, chain;
        private X509Certificate signingCertificate;
        private TimeStampToken timeStampToken;

        internal PdfPKCS7(L.PdfPkcs7 inner) { this.inner = inner; }

        /// <summary>A document timestamp: the contents are an RFC 3161 token over the signed byte ranges.</summary>
        internal PdfPKCS7(byte[] contents, byte[] signedData)
        {
            Asn1Object obj = new Asn1InputStream(contents).ReadObject(); // the hex string is padded with zeros
            tspToken = new TimeStampToken(new CmsSignedData(obj.GetEncoded()));
            tspData = signedData;
            var certs = new List<X509Certificate>();
            foreach (X509Certificate c in tspToken.GetCertificates("Collection").GetMatches(null)) certs.Add(c);
            certificates = certs.ToArray();
            var selector = new X509CertStoreSelector { Issuer = tspToken.SignerID.Issuer, SerialNumber = tspToken.SignerID.SerialNumber };
            foreach (X509Certificate c in certs) if (selector.Match(c)) { signingCertificate = c; break; }
            chain = signingCertificate == null ? new X509Certificate[0] : new[] { signingCertificate };
        }

        /// <summary>True when the signature is a document timestamp (sub-filter ETSI.RFC3161).</summary>
        public bool IsTsp { get { return tspToken != null; } }

        /// <summary>Checks the signed data against the signature and the signature against the signer's certificate.</summary>
        public bool Verify()
        {
            if (inner != null) return inner.Verify();
            if (signingCertificate == null || !ImprintMatches(tspData)) return false;
            foreach (SignerInformation signer in tspToken.ToCmsSignedData().GetSignerInfos().GetSigners())
                return signer.Verify(signingCertificate);
            return false;
        }

        /// <summary>Checks the imprint of the signature's timestamp: over the signature value, or for a
        /// document timestamp over the signed byte ranges.</summary>
        public bool VerifyTimestampImprint()
        {
            if (inner != null) return inner.TimeStampToken != null && inner.VerifyTimestampImprint();
            return ImprintMatches(tspData);
        }

        private bool ImprintMatches(byte[] data)
        {
            TimeStampTokenInfo info = tspToken.TimeStampInfo;
            byte[] digest = DigestUtilities.CalculateDigest(info.MessageImprintAlgOid, data);
            return Arrays.ConstantTimeAreEqual(digest, info.GetMessageImprintDigest());
        }

        public DateTime SignDate { get { return inner != null ? inner.SignDate : tspToken.TimeStampInfo.GenTime.ToLocalTime(); } }
        public string Reason { get { return inner != null ? inner.Reason : null; } }
        public string Location { get { return inner != null ? inner.Location : null; } }
        public string SignName { get { return inner != null ? inner.SignName : null; } }
        public int Version { get { return inner != null ? inner.Version : 1; } }
        public int SigningInfoVersion { get { return inner != null ? inner.SigningInfoVersion : 1; } }

        public X509Certificate SigningCertificate
        {
            get
            {
                if (signingCertificate == null && inner != null) signingCertificate = ToBc(inner.SigningCertificate);
                return signingCertificate;
            }
        }

        public X509Certificate[] Certificates
        {
            get { return certificates ?? (certificates = ToBc(inner.Certificates)); }
        }

        public X509Certificate[] SignCertificateChain
        {
            get { return chain ?? (chain = ToBc(inner.SignCertificateChain)); }
        }

        /// <summary>The RFC 3161 token: the one inside the signature (unsigned attribute), or the document timestamp itself.</summary>
        public TimeStampToken TimeStampToken
        {
            get
            {
                if (inner == null) return tspToken;
                if (timeStampToken == null && inner.TimeStampToken != null)
                    timeStampToken = new TimeStampToken(new CmsSignedData(inner.TimeStampToken.GetEncoded()));
                return timeStampToken;
            }
        }

        /// <summary>The time of the timestamp, or DateTime.MaxValue when there is none.</summary>
        public DateTime TimeStampDate
        {
            get
            {
                TimeStampToken t = TimeStampToken;
                return t == null ? DateTime.MaxValue : t.TimeStampInfo.GenTime;
            }
        }

        /// <summary>The OCSP answer embedded in the signed attributes, or null.</summary>
        public BasicOcspResp Ocsp
        {
            get
            {
                if (inner == null || inner.Ocsp == null) return null;
                return new BasicOcspResp(BasicOcspResponse.GetInstance(Asn1Object.FromByteArray(inner.Ocsp.GetEncoded())));
            }
        }

        /// <summary>The CRLs embedded in the signature.</summary>
        public ICollection<X509Crl> CRLs
        {
            get
            {
                var list = new List<X509Crl>();
                if (inner == null || inner.CrLs == null) return list;
                var parser = new X509CrlParser();
                foreach (object o in inner.CrLs)
                {
                    var crl = o as bc2::Org.BouncyCastle.X509.X509Crl;
                    if (crl != null) list.Add(parser.ReadCrl(crl.GetEncoded()));
                }
                return list;
            }
        }

        public string GetHashAlgorithm()
        {
            return inner != null ? inner.GetHashAlgorithm()
                : DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(tspToken.TimeStampInfo.MessageImprintAlgOid)).Replace("-", "");
        }

        public string GetDigestAlgorithm()
        {
            return inner != null ? inner.GetDigestAlgorithm() : GetHashAlgorithm() + "withRSA";
        }

        internal static X509Certificate ToBc(B2 c)
        {
            return c == null ? null : new X509CertificateParser().ReadCertificate(c.GetEncoded());
        }

        internal static X509Certificate[] ToBc(B2[] cs)
        {
            if (cs == null) return new X509Certificate[0];
            var r = new X509Certificate[cs.Length];
            for (int k = 0; k < cs.Length; ++k) r[k] = ToBc(cs[k]);
            return r;
        }

        internal static B2 ToBc2(X509Certificate c)
        {
            return c == null ? null : new bc2::Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(c.GetEncoded());
        }
    }
}
