/*
 * Signs a generated two-page PDF twice with the CA's signer certificate: first with a shown date
 * and a timestamp from the CA's TSA, then with neither. For each /ByteRange in the result, the
 * bytes it covers and the CMS in /Contents are rebuilt. CmsVerifier then checks every signature,
 * its signer, and that only the first one carries a timestamp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using VELTARA.Pki.Cms;
using VELTARA.Pki.Pdf;
using Xunit;

namespace Tests
{
    /// <summary>Signing a PDF through VELTARA.Pki.Pdf.PdfSigner, checked with CmsVerifier on each signed byte range.</summary>
    [Collection("CA")]
    public class PdfSignTests
    {
        private readonly CaFixture ca;

        public PdfSignTests(CaFixture ca) { this.ca = ca; }

        /// <summary>Each signature of the file: its CMS bytes and the bytes it covers.</summary>
        internal static List<KeyValuePair<byte[], byte[]>> Signatures(string path)
        {
            byte[] pdf = File.ReadAllBytes(path);
            List<KeyValuePair<byte[], byte[]>> signatures = new List<KeyValuePair<byte[], byte[]>>();
            // Code page 28591 maps every byte to one character, so binary content cannot break the
            // match. Matches come back in file order, which puts the earlier signature first.
            foreach (Match m in Regex.Matches(Encoding.GetEncoding(28591).GetString(pdf), @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)\s*\]"))
            {
                int[] r = new int[4];
                for (int i = 0; i < 4; i++)
                    r[i] = int.Parse(m.Groups[i + 1].Value);
                MemoryStream covered = new MemoryStream();
                // The covered bytes are [r0, r0+r1) followed by [r2, r2+r3), that is, everything
                // except the /Contents value.
                covered.Write(pdf, r[0], r[1]);
                covered.Write(pdf, r[2], r[3]);
                // Skips the '<' at offset r1 and the '>' just before r2. For example, r1=1000 and
                // r2=9194 give 9194-1000-2 = 8192 hex digits starting at offset 1001.
                string hex = Encoding.ASCII.GetString(pdf, r[1] + 1, r[2] - r[1] - 2);
                // Two hex digits make one byte, so 8192 digits give 4096 bytes, still with zero
                // padding.
                byte[] cms = new byte[hex.Length / 2];
                for (int i = 0; i < cms.Length; i++)
                    cms[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                signatures.Add(new KeyValuePair<byte[], byte[]>(Trim(cms), covered.ToArray()));
            }
            return signatures;
        }

        /// <summary>The DER object at the start of the zero-padded /Contents.</summary>
        private static byte[] Trim(byte[] padded)
        {
            // Reads the low 7 bits of the second byte as a count of length bytes, then reads those
            // bytes big-endian. For example, 30 82 1A 2B gives 2 length bytes, a length of 0x1A2B
            // = 6699, and 2+2+6699 = 6703 bytes kept.
            int lengthBytes = padded[1] & 0x7f, length = 0;
            for (int i = 0; i < lengthBytes; i++)
                length = length * 256 + padded[2 + i];
            byte[] der = new byte[2 + lengthBytes + length];
            Array.Copy(padded, der, der.Length);
            return der;
        }

        [Fact]
        public void SignTwiceWithTimestampBothSignaturesVerify()
        {
            // A portrait page followed by a landscape page.
            string source = PdfViewerTests.MakePdf(ca.File("tosign.pdf"), 595, 842, 842, 595);
            X509Certificate2 cert = new X509Certificate2(ca.File("signer.pfx"), CaFixture.Password);
            new PdfSigner(source, ca.File("signed1.pdf"), cert) { ShowDate = true, UsedTsa = true, TsaUrl = ca.Url("tsa") }.Sign(1, 100, 100, 150, 50, 0);
            new PdfSigner(ca.File("signed1.pdf"), ca.File("signed2.pdf"), cert).Sign(2, 300, 200, 150, 50, 0);

            List<KeyValuePair<byte[], byte[]>> signatures = Signatures(ca.File("signed2.pdf"));
            Assert.Equal(2, signatures.Count);
            for (int i = 0; i < signatures.Count; i++)
            {
                // Each CMS is verified against its detached covered bytes.
                CmsVerifier verifier = new CmsVerifier(signatures[i].Key, true) { Content = signatures[i].Value };
                verifier.Verify();
                Assert.Equal(cert.Thumbprint, verifier.SignerCertificate.Thumbprint);
                // Only the first signing asked the TSA for a timestamp.
                Assert.Equal(i == 0, verifier.EmbeddedTimestamp);
            }
        }
    }
}
