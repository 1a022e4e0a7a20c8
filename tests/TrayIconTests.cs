/*
 * Signs a small XML document with clsSignXml, which works on the TEl-prefixed DOM and certificate
 * types. The output is reloaded into System.Xml and checked with SignedXml: the signature must
 * verify against the signer certificate and carry XAdES SigningTime and production-place elements.
 * A certificate without a private key must make SignXml return 1 instead of 0.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using SBX509;
using SBXMLCore;
using TrayIcon;
using Xunit;

namespace Tests
{
    /// <summary>TrayIcon (004): clsSignXml signs an XML document.</summary>
    [Collection("CA")]
    public class TrayIconTests
    {
        private readonly CaFixture ca;

        public TrayIconTests(CaFixture ca) { this.ca = ca; }

        private int Sign(TElX509Certificate cert, out clsSignXml signer)
        {
            TElXMLDOMDocument document = new TElXMLDOMDocument();
            document.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes("<HoaDon><TongTien>1000</TongTien></HoaDon>")));
            signer = new clsSignXml { Document = document, Certificate = cert };
            // The return code is the test's result, and signer is handed back so the signed
            // document can be read from DocumentSign.
            return signer.SignXml();
        }

        [Fact]
        public void SignedXmlVerifiesAndCarriesXadesProperties()
        {
            TElX509Certificate cert = new TElX509Certificate();
            // The certificate is loaded from the PFX so that it carries its private key.
            cert.FromX509Certificate2(new X509Certificate2(ca.File("signer.pfx"), CaFixture.Password));
            clsSignXml signer;
            Assert.Equal(0, Sign(cert, out signer));

            MemoryStream saved = new MemoryStream();
            signer.DocumentSign.SaveToStream(saved);
            // Whitespace must be preserved, or the reloaded text would canonicalise differently
            // from what was signed and the digest would not match.
            XmlDocument xml = new XmlDocument { PreserveWhitespace = true };
            xml.Load(new MemoryStream(saved.ToArray()));
            XmlNamespaceManager ns = new XmlNamespaceManager(xml.NameTable);
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            ns.AddNamespace("xades", "http://uri.etsi.org/01903/v1.3.2#");
            SignedXml signed = new SignedXml(xml);
            signed.LoadXml((XmlElement)xml.SelectSingleNode("//ds:Signature", ns));
            // With verifySignatureOnly set to true, CheckSignature checks only the signature value
            // against the certificate's key, not the certificate chain.
            Assert.True(signed.CheckSignature(ca.Cert("signer"), true));
            Assert.NotNull(xml.SelectSingleNode("//xades:SigningTime", ns));
            Assert.Equal("VietNam", xml.SelectSingleNode("//xades:SignatureProductionPlace/xades:CountryName", ns).InnerText);
        }

        [Fact]
        public void CertificateWithoutPrivateKeyGivesResultOne()
        {
            TElX509Certificate cert = new TElX509Certificate();
            // ca.Cert gives the certificate alone, without its private key.
            cert.FromX509Certificate2(ca.Cert("signer"));
            clsSignXml signer;
            Assert.Equal(1, Sign(cert, out signer));
        }
    }
}
