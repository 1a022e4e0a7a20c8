/*
 * Signs generated PDFs with the Pdf class and checks the results with iTextSharp and CmsVerifier.
 * The checks cover where the visible signature fields land, whether the embedded signatures
 * verify, whether a signed and encrypted file opens only with a recipient's key, and which codes
 * refused inputs raise. Two iTextSharp builds are loaded side by side through the lgpl and bc2
 * extern aliases. OpenAs and the refused-input test use the aliased build and its BouncyCastle
 * types, and the other checks use the default build.
 */
extern alias lgpl;
extern alias bc2;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using SecurePdf2;
using VELTARA.Pki;
using VELTARA.Pki.Cms;
using Xunit;

namespace Tests
{
    /// <summary>SecurePdf2 (003): signing with the visible stamp, and signing + encrypting for recipients.</summary>
    [Collection("CA")]
    public class SecurePdf2Tests
    {
        private readonly CaFixture ca;

        public SecurePdf2Tests(CaFixture ca) { this.ca = ca; }

        private Pdf Pdf(string input, string output)
        {
            // Each Pdf signs with the key from signer.pfx, with timestamping and proxy off. Tests
            // that need a timestamp replace Config entirely.
            return new Pdf(input, output, new X509Certificate2(ca.File("signer.pfx"), CaFixture.Password)) { Config = new VELTARAConfig { UseTsa = false, UseProxy = false } };
        }

        /// <summary>Left edge of the file's signature fields, in field order.</summary>
        private static List<float> FieldLefts(string path)
        {
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(path);
            List<float> lefts = new List<float>();
            foreach (string name in reader.AcroFields.GetSignatureNames())
                lefts.Add(reader.AcroFields.GetFieldPositions(name)[0].position.Left);
            reader.Close();
            return lefts;
        }

        [Fact]
        public void SignWithTimestampPutsStampTopRightAndVerifies()
        {
            string input = PdfViewerTests.MakePdf(ca.File("secure-in.pdf"), 595, 842);
            Pdf pdf = Pdf(input, ca.File("secure-tsa.pdf"));
            // Config is replaced as a whole, so UseProxy takes VELTARAConfig's default rather than
            // the false set in Pdf().
            pdf.Config = new VELTARAConfig { UseTsa = true, TsaUrl = ca.Url("tsa") };
            pdf.Sign();

            // On a 595-point-wide page the field starts at 465, which is 130 points in from the
            // right edge.
            Assert.Equal(new List<float> { 595 - 130 }, FieldLefts(ca.File("secure-tsa.pdf")));
            // Each pair's Key is passed as a detached signature and its Value as the content that
            // signature covers.
            KeyValuePair<byte[], byte[]> signature = PdfSignTests.Signatures(ca.File("secure-tsa.pdf"))[0];
            CmsVerifier verifier = new CmsVerifier(signature.Key, true) { Content = signature.Value };
            verifier.Verify();
            Assert.Equal("Nguyen Van A", verifier.SignerCertificate.GetNameInfo(X509NameType.SimpleName, false));
            Assert.True(verifier.EmbeddedTimestamp);
        }

        [Fact]
        public void SecondSignatureGoesBesideFirstAndBothVerify()
        {
            string input = PdfViewerTests.MakePdf(ca.File("secure-twice-in.pdf"), 595, 842);
            Pdf(input, ca.File("secure-once.pdf")).Sign();
            Pdf(ca.File("secure-once.pdf"), ca.File("secure-twice.pdf")).Sign();

            // The second field sits 140 points left of the first, at 325.
            Assert.Equal(new List<float> { 595 - 130, 595 - 130 - 140 }, FieldLefts(ca.File("secure-twice.pdf")));
            foreach (KeyValuePair<byte[], byte[]> signature in PdfSignTests.Signatures(ca.File("secure-twice.pdf")))
                new CmsVerifier(signature.Key, true) { Content = signature.Value }.Verify();
        }

        /// <summary>The recipient's certificate and key as the PDF package takes them.</summary>
        private lgpl::iTextSharp.text.pdf.PdfReader OpenAs(string path, string recipient)
        {
            // The aliased PdfReader takes the aliased BouncyCastle certificate and key types, so
            // the PFX is loaded with that build.
            bc2::Org.BouncyCastle.Pkcs.Pkcs12Store p12 = new bc2::Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().Build();
            using (FileStream stream = File.OpenRead(ca.File(recipient + ".pfx")))
                p12.Load(stream, CaFixture.Password.ToCharArray());
            // The first alias holding a private key is used. null is returned if the PFX has none.
            foreach (string alias in p12.Aliases)
                if (p12.IsKeyEntry(alias))
                    return new lgpl::iTextSharp.text.pdf.PdfReader(path, p12.GetCertificate(alias).Certificate, p12.GetKey(alias).Key);
            return null;
        }

        [Fact]
        public void SignAndEncryptOpensOnlyForRecipients()
        {
            Pdf pdf = Pdf(PdfViewerTests.MakePdf(ca.File("secure-plain.pdf"), 595, 842), ca.File("secure-enc.pdf"));
            pdf.Recipients = new List<X509Certificate2> { ca.Cert("encrypt"), ca.Cert("encrypt2") };
            pdf.SignAndEncrypt();

            foreach (string recipient in new[] { "encrypt", "encrypt2" })
            {
                lgpl::iTextSharp.text.pdf.PdfReader reader = OpenAs(ca.File("secure-enc.pdf"), recipient);
                string name = reader.AcroFields.GetSignatureNames()[0];
                Assert.True(reader.AcroFields.VerifySignature(name).Verify());
                reader.Close();
            }
            // signer.pfx is not among the recipients, so opening must fail. ThrowsAny accepts any
            // exception type.
            Assert.ThrowsAny<System.Exception>(() => OpenAs(ca.File("secure-enc.pdf"), "signer"));
        }

        [Fact]
        public void RefusedInputsGiveTheirCodes()
        {
            string plain = PdfViewerTests.MakePdf(ca.File("secure-refused.pdf"), 595, 842);
            lgpl::iTextSharp.text.pdf.PdfReader reader = new lgpl::iTextSharp.text.pdf.PdfReader(plain);
            using (FileStream output = File.Create(ca.File("secure-password.pdf")))
            {
                lgpl::iTextSharp.text.pdf.PdfStamper stamper = new lgpl::iTextSharp.text.pdf.PdfStamper(reader, output);
                // An empty user password with an owner password gives a file that opens without a
                // password but is still encrypted. Sign refuses such input with code 1.
                stamper.SetEncryption(new byte[0], System.Text.Encoding.ASCII.GetBytes("owner"),
                    lgpl::iTextSharp.text.pdf.PdfWriter.ALLOW_PRINTING, lgpl::iTextSharp.text.pdf.PdfWriter.ENCRYPTION_AES_128);
                stamper.Close();
            }
            Assert.Equal(1, Assert.Throws<VELTARAException>(() => Pdf(ca.File("secure-password.pdf"), ca.File("secure-x.pdf")).Sign()).Code);

            Pdf(plain, ca.File("secure-signed.pdf")).Sign();
            Pdf signedInput = Pdf(ca.File("secure-signed.pdf"), ca.File("secure-x.pdf"));
            signedInput.Recipients = new List<X509Certificate2> { ca.Cert("encrypt") };
            // An input that already carries a signature is refused by SignAndEncrypt with code 0.
            Assert.Equal(0, Assert.Throws<VELTARAException>(() => signedInput.SignAndEncrypt()).Code);

            Pdf noRecipient = Pdf(plain, ca.File("secure-x.pdf"));
            noRecipient.Recipients = new List<X509Certificate2>();
            // An empty recipient list is refused with code 1.
            Assert.Equal(1, Assert.Throws<VELTARAException>(() => noRecipient.SignAndEncrypt()).Code);
        }
    }
}
