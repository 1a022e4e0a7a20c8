/*
 * Exercises CMS signature verification and certificate checking against the certificates, keys,
 * CRLs and TSA that CaFixture provides. Sign builds signatures with BouncyCastle and can add a
 * timestamp token as an unsigned attribute. Verified passes the signatures to CmsVerifier. Other
 * tests sign with the openssl command line, alter signed content, or call CertChecker, CertBase,
 * XRegistry and the URL and proxy helpers directly. Results are matched against the fixture's
 * certificates by thumbprint.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Security.Certificates;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using VELTARA.Pki;
using VELTARA.Pki.Cms;
using Xunit;

namespace Tests
{
    [Collection("CA")]
    public class PkiTests
    {
        /// <summary>
        /// The text has multi-byte UTF-8 characters. The same bytes are signed and are later
        /// searched for inside attached signatures.
        /// </summary>
        private static readonly byte[] Content = Encoding.UTF8.GetBytes("Nội dung văn bản cần ký");
        private readonly CaFixture ca;

        public PkiTests(CaFixture ca) { this.ca = ca; }

        /// <summary>A CMS signature by the named stand-in CA certificate, optionally with a timestamp from its TSA.</summary>
        private byte[] Sign(string name, bool detached, bool timestamp)
        {
            // The generator needs a BouncyCastle certificate, so the fixture's certificate is
            // re-parsed from its DER bytes.
            Org.BouncyCastle.X509.X509Certificate cert = new X509CertificateParser().ReadCertificate(ca.Cert(name).RawData);
            CmsSignedDataGenerator generator = new CmsSignedDataGenerator();
            generator.AddSigner(ca.Key(name), cert, CmsSignedGenerator.DigestSha256);
            // The signer certificate is embedded in the SignedData, so a signature carries its
            // certificate with it.
            generator.AddCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new ArrayList { cert })));
            // The second argument asks for encapsulated content. A detached signature leaves the
            // content out, so a verifier must be given it separately.
            CmsSignedData signed = generator.Generate(new CmsProcessableByteArray(Content), !detached);
            if (!timestamp)
                return signed.GetEncoded();

            // The loop keeps the last signer. With the single AddSigner call above, that is the
            // only signer.
            SignerInformation signer = null;
            foreach (SignerInformation s in signed.GetSignerInfos().GetSigners())
                signer = s;
            TimeStampRequestGenerator requestGenerator = new TimeStampRequestGenerator();
            // Asking for the TSA certificate puts it in the token, which the detached-timestamp
            // test compares by thumbprint.
            requestGenerator.SetCertReq(true);
            // The message imprint is the SHA-256 of the signature value, not of the content, as a
            // signature timestamp token covers the signature bytes.
            TimeStampRequest request = requestGenerator.Generate(TspAlgorithms.Sha256,
                DigestUtilities.CalculateDigest("SHA256", signer.GetSignature()));
            byte[] reply;
            using (WebClient client = new WebClient())
            {
                client.Headers.Add("Content-Type", "application/timestamp-query");
                // The DER request is POSTed with the timestamp-query content type.
                reply = client.UploadData(ca.Url("tsa"), request.GetEncoded());
            }
            TimeStampToken token = new TimeStampResponse(reply).TimeStampToken;
            Org.BouncyCastle.Asn1.Cms.Attribute attribute = new Org.BouncyCastle.Asn1.Cms.Attribute(
                PkcsObjectIdentifiers.IdAASignatureTimeStampToken, new DerSet(Asn1Object.FromByteArray(token.GetEncoded())));
            // SignerInformation and CmsSignedData are immutable, so new objects are built. The
            // signed attributes and signature bytes are unchanged, and adding an unsigned
            // attribute leaves the signature valid.
            signer = SignerInformation.ReplaceUnsignedAttributes(signer, new Org.BouncyCastle.Asn1.Cms.AttributeTable(new Asn1EncodableVector(attribute)));
            return CmsSignedData.ReplaceSigners(signed, new SignerInformationStore(new ArrayList { signer })).GetEncoded();
        }

        private CmsVerifier Verified(byte[] signature, bool detached)
        {
            // For detached signatures the content must be set before Verify is called.
            CmsVerifier verifier = new CmsVerifier(signature, detached) { AllowedOnlineChecking = true };
            if (detached)
                verifier.Content = Content;
            verifier.Verify();
            return verifier;
        }

        [Fact]
        public void VerifyAttachedSignatureReturnsSignerAndSigningTime()
        {
            CmsVerifier verifier = Verified(Sign("signer", false, false), false);

            Assert.Equal(ca.Cert("signer").Thumbprint, verifier.SignerCertificate.Thumbprint);
            // The window from 5 minutes before to 1 minute after the current time allows for clock
            // drift and test run time.
            Assert.InRange(verifier.SigningTime, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(1));
            Assert.False(verifier.EmbeddedTimestamp);
            Assert.Equal(Content, verifier.Content);
            verifier.CheckSignedCert();
        }

        [Fact]
        public void VerifyDetachedSignatureWithTimestampReturnsTsaTimeAndCertificate()
        {
            CmsVerifier verifier = Verified(Sign("signer", true, true), true);

            Assert.True(verifier.EmbeddedTimestamp);
            Assert.Equal(ca.Cert("tsa").Thumbprint, verifier.TsaCertificate.Thumbprint);
            Assert.InRange(verifier.TsaTime, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(1));
            verifier.CheckSignedCert();
            verifier.CheckTsaCert();
        }

        [Fact]
        public void VerifyOpensslDetachedSignature()
        {
            string content = ca.File("content.txt");
            File.WriteAllBytes(content, Content);
            File.WriteAllText(ca.File("signer.pem"), "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(ca.Cert("signer").RawData) + "\n-----END CERTIFICATE-----\n");
            // -binary stops MIME line-ending conversion, so the signed bytes equal Content.
            // Without -nodetach the DER output is a detached signature.
            Process openssl = Process.Start(new ProcessStartInfo("openssl", string.Format(
                "cms -sign -binary -in \"{0}\" -signer \"{1}\" -inkey \"{2}\" -passin pass:{3} -keyform P12 -outform DER -out \"{0}.p7s\"",
                content, ca.File("signer.pem"), ca.File("signer.pfx"), CaFixture.Password)) { UseShellExecute = false });
            openssl.WaitForExit();
            // A non-zero exit code means openssl failed, and no .p7s file should be trusted.
            Assert.Equal(0, openssl.ExitCode);

            CmsVerifier verifier = Verified(File.ReadAllBytes(content + ".p7s"), true);

            Assert.Equal(ca.Cert("signer").Thumbprint, verifier.SignerCertificate.Thumbprint);
        }

        [Fact]
        public void TamperedContentGivesContentModified()
        {
            // The detached content differs from what was signed, so the digest check must raise
            // ContentModified.
            CmsVerifier detached = new CmsVerifier(Sign("signer", true, false), true) { Content = Encoding.UTF8.GetBytes("other") };
            Assert.Equal((int)VELTARAExceptionCode.ContentModified, Assert.Throws<VELTARAException>(() => detached.Verify()).Code);

            byte[] attached = Sign("signer", false, false);
            // Flipping the low bit of the first byte of the embedded content changes the content
            // digest but keeps the DER structure parseable.
            int at = IndexOf(attached, Content);
            attached[at] ^= 1;
            Assert.Equal((int)VELTARAExceptionCode.ContentModified, Assert.Throws<VELTARAException>(() => Verified(attached, false)).Code);
        }

        [Fact]
        public void CheckSignedCertRejectsRevokedExpiredAndUntrustedSigners()
        {
            // Verify succeeds for each of these signatures. Only the certificate check afterwards
            // rejects the revoked, expired and untrusted signers.
            Assert.Throws<CertificateException>(() => Verified(Sign("revoked", true, false), true).CheckSignedCert());
            Assert.Throws<CertificateException>(() => Verified(Sign("expired", true, false), true).CheckSignedCert());
            Assert.Throws<CertificateException>(() => Verified(Sign("untrusted", true, false), true).CheckSignedCert());
        }

        [Fact]
        public void CheckTsaCertWithoutTimestampThrows()
        {
            // Assert.Throws requires the exact type Exception, not a subclass of it.
            Assert.Throws<Exception>(() => Verified(Sign("signer", false, false), false).CheckTsaCert());
        }

        private int Check(string name, DateTime time, bool online, bool ocsp, params string[] crls)
        {
            return new CertChecker(ca.Cert(name), time, true, false, null)
            {
                OnlineCheckingAllowed = online,
                CheckingViaOcsp = ocsp,
                AdditionalCRLs = crls
            }.Check();
        }

        [Fact]
        public void CertCheckerResults()
        {
            Assert.Equal(CertChecker.VALID, Check("signer", DateTime.Now, true, false));
            Assert.Equal(CertChecker.CERT_REVOKED, Check("revoked", DateTime.Now, true, false));
            Assert.Equal(CertChecker.CERT_EXPIRED, Check("expired", DateTime.Now, true, false));
            // A time three days back is expected to fall before the signer certificate's validity
            // period.
            Assert.Equal(CertChecker.CERT_NOT_YET_VALID, Check("signer", DateTime.Now.AddDays(-3), true, false));
            Assert.Equal(CertChecker.CERT_NOT_TRUSTED, Check("untrusted", DateTime.Now, true, false));
        }

        [Fact]
        public void CertCheckerRevocationByOcsp()
        {
            Assert.Equal(CertChecker.VALID, Check("signer", DateTime.Now, false, true));
            Assert.Equal(CertChecker.CERT_REVOKED, Check("revoked", DateTime.Now, false, true));
        }

        [Fact]
        public void CertCheckerOfflineUsesAdditionalCrls()
        {
            // The CRL files of the sub CA and of the root are passed in, so revocation is decided
            // offline.
            string[] crls = { ca.File("sub.crl"), ca.File("root.crl") };
            Assert.Equal(CertChecker.CERT_REVOKED, Check("revoked", DateTime.Now, false, false, crls));
            // The same revoked certificate checked at a time a day and a half back reads VALID.
            // This shows revocation is judged at the given time, and the CRL's revocation date
            // lies after that time.
            Assert.Equal(CertChecker.VALID, Check("revoked", DateTime.Now.AddDays(-1.5), false, false, crls));
            // With online checking off, no OCSP and no extra CRLs, no revocation source covers the
            // certificate.
            Assert.Equal(CertChecker.NO_REVOCATION_SERVICES_COVERED, Check("signer", DateTime.Now, false, false));
        }

        [Fact]
        public void CertBaseCertChecking()
        {
            // The CRL directory is a static setting, so it is set before any CertBase is checked.
            VELTARAUtiles.CrlDirectory = ca.File("crl");
            Func<string, int> check = name => new CertBase(ca.Cert(name)) { CrlUrl = ca.Url("sub.crl") }.CertChecking();
            Assert.Equal(0, check("signer"));
            Assert.Equal(5, check("revoked"));
            Assert.Equal(7, check("expired"));
            Assert.Equal(8, check("untrusted"));
            Assert.Equal("Nguyen Van A", new CertBase(ca.Cert("signer")).CN);
        }

        [Fact]
        public void XRegistryStoresTextAndBools()
        {
            XRegistry registry = new XRegistry(@"SOFTWARE\tests");
            registry.Write("_useTsa", true);
            registry.Write("_urlTSA", ca.Url("tsa"));
            // The bool is read back as text and compared in lower case, so the test accepts either
            // capitalisation of "true".
            Assert.Equal("true", registry.Read("_useTsa").ToLower());
            // A second instance on the same key reads the value, so the value persists beyond the
            // object that wrote it.
            Assert.Equal(ca.Url("tsa"), new XRegistry(@"SOFTWARE\tests").Read("_urlTSA"));
            Assert.Null(registry.Read("missing"));
        }

        [Fact]
        public void UrlAndProxyTesting()
        {
            // Nothing is expected to answer at this address, so it serves as the unreachable case
            // for both helpers.
            string closed = "127.0.0.1:" + CaFixture.FreePort();
            // The test expects a URL for a missing file on the fixture's server to count as
            // available, so availability depends on a response, not on the file existing.
            Assert.True(VELTARAUtiles.IsUrlAvailable(ca.Url("missing.crl")));
            Assert.False(VELTARAUtiles.IsUrlAvailable("http://" + closed + "/"));
            Assert.True(VELTARAUtiles.ProxyTesting(new WebProxy("127.0.0.1", ca.Port)));
            Assert.False(VELTARAUtiles.ProxyTesting(closed));
        }

        private static int IndexOf(byte[] data, byte[] part)
        {
            // A simple scan returns the first start index where every byte of part matches, or -1
            // if there is none. For example, data {1,2,3} with part {2,3} gives 1. An empty part
            // gives 0.
            for (int i = 0; i + part.Length <= data.Length; i++)
            {
                int j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length) return i;
            }
            return -1;
        }
    }
}
