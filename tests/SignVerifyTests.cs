/*
 * Drives the desktop app's sign, verify, encrypt and decrypt forms without showing them. The
 * constructor writes TSA, CRL and proxy settings under the app's registry key and adds the two
 * encryption certificates to the current user's AddressBook store. Each test then loads a form's
 * certificate list from a PFX file and calls its processing method. The output of one form is
 * opened by the next: a signed XML by frmVerify, an encrypted .p7m by frmDecrypt. Tinhtrangxacthuc
 * is asserted 0 for a pass and -1 for a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VELTARA.Pki;
using vSign;
using Xunit;

namespace Tests
{
    /// <summary>vSign's sign, verify, sign + encrypt and decrypt dialogs over the stand-in CA.</summary>
    [Collection("CA")]
    public class SignVerifyTests
    {
        private readonly CaFixture ca;

        public SignVerifyTests(CaFixture ca)
        {
            this.ca = ca;
            // xUnit builds a new instance for each test, so these settings and store entries are
            // rewritten before every test.
            VELTARAUtiles.CrlDirectory = ca.File("crl-sign");
            XRegistry registry = new XRegistry("SOFTWARE\\vSign");
            registry.Write("_useTsa", true);
            registry.Write("_urlTSA", ca.Url("tsa"));
            registry.Write("_useCrl", true);
            registry.Write("_urlCRL", ca.Url("sub.crl"));
            registry.Write("_useProxy", false);
            // frmEncrypt's recipient list is searched by CN for these two certificates, so they
            // must be in this store before an encrypt form is built.
            X509Store store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(ca.Cert("encrypt"));
            store.Add(ca.Cert("encrypt2"));
            store.Close();
        }

        private List<string> Documents()
        {
            string dir = ca.File("docs");
            Directory.CreateDirectory(dir);
            // Documents rewrites the same two files on each call, with non-ASCII text.
            File.WriteAllText(Path.Combine(dir, "a.txt"), "văn bản A");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "văn bản B");
            return new List<string> { Path.Combine(dir, "a.txt"), Path.Combine(dir, "b.txt") };
        }

        /// <summary>
        /// A certificate with its key from the PFX file, put in the dialog's list: Mono's store
        /// does not always hand back the key of a certificate imported with certmgr.
        /// </summary>
        private XCert2 Pfx(ComboBox box, string name)
        {
            XCert2 cert = new XCert2(new X509Certificate2(ca.File(name + ".pfx"), CaFixture.Password));
            // Clearing the list first makes the PFX certificate the only item, and selecting it
            // makes it the one the form uses.
            box.Items.Clear();
            box.Items.Add(cert);
            box.SelectedIndex = 0;
            return cert;
        }

        private frmVerify Verify(frmVerify form, string path, out string error)
        {
            // Run returns true even for a failed verification, as the tampered and revoked cases
            // show. The outcome itself is read from Tinhtrangxacthuc.
            Assert.True(form.Run(path, out error));
            return form;
        }

        [Fact]
        public void SignThenVerifyWithTimestamp()
        {
            string output = ca.File("signed.xml");
            using (frmSign sign = new frmSign())
            {
                XCert2 signer = Pfx(VSignTests.Get<ComboBox>(sign, "cboCerts"), "signer");
                sign.Process(Documents(), signer, output);
                Assert.Equal(output, sign.SignedFilePath);
            }
            string error;
            using (frmVerify verify = Verify(new frmVerify(), output, out error))
            {
                Assert.Null(error);
                Assert.Equal(0, verify.Tinhtrangxacthuc);
                // File names are sorted, so the order of extraction does not matter.
                Assert.Equal(new[] { "a.txt", "b.txt" }, verify.FilesList.Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal("văn bản A", File.ReadAllText(verify.FilesList.First(f => f.EndsWith("a.txt"))));
                Assert.Equal(ca.Cert("signer").Thumbprint, verify.SignedCertificate.Thumbprint);
                Assert.Equal(ca.Cert("tsa").Thumbprint, verify.TspCertificate.Thumbprint);
                Assert.Equal("Test CA", verify.TsaOrganization);
                Assert.InRange(verify.SigningTime, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(1));
                verify.DeleteTemp();
            }
        }

        [Fact]
        public void ChangedOrRevokedSignedFileFails()
        {
            string output = ca.File("changed.xml");
            using (frmSign sign = new frmSign())
                sign.Process(Documents(), Pfx(VSignTests.Get<ComboBox>(sign, "cboCerts"), "signer"), output);
            // Inserting "0" after every <Value> tag alters the signed values, so verification
            // reports -1.
            File.WriteAllText(output, File.ReadAllText(output).Replace("<Value>", "<Value>0"));
            string error;
            Assert.Equal(-1, Verify(new frmVerify(), output, out error).Tinhtrangxacthuc);

            string revoked = ca.File("revoked.xml");
            // The static Sign with a default VELTARAConfig signs without a form instance.
            frmSign.Sign(Documents(), new XCert2(new X509Certificate2(ca.File("revoked.pfx"), CaFixture.Password)), revoked, new VELTARAConfig());
            Assert.Equal(-1, Verify(new frmVerify(), revoked, out error).Tinhtrangxacthuc);
            // A revoked signer also yields this specific error text, not only the -1 status.
            Assert.Equal("Chứng thư số đã bị hủy bỏ", error);
        }

        [Fact]
        public void SignEncryptThenDecryptForRecipient()
        {
            string output = ca.File("secret.p7m");
            using (frmEncrypt encrypt = new frmEncrypt())
            {
                CheckedListBox recipients = VSignTests.Get<CheckedListBox>(encrypt, "lstRecipients");
                foreach (string cn in new[] { "Nguyen Van A (M)", "Tran Thi B (M)" })
                    recipients.SetItemChecked(recipients.Items.Cast<XCert2>().ToList().FindIndex(c => c.CN == cn), true);
                encrypt.Process(Documents(), Pfx(VSignTests.Get<ComboBox>(encrypt, "cboCerts"), "signer"), output);
                Assert.Equal(2, encrypt.CertsList.Count);
            }
            string error;
            using (frmDecrypt decrypt = new frmDecrypt())
            {
                Pfx(VSignTests.Get<ComboBox>(decrypt, "cboCerts"), "encrypt2");
                // The error text is passed as the assertion message, so a failure reports why.
                Assert.True(decrypt.Run(output, out error), error);
                Assert.Equal(0, decrypt.Tinhtrangxacthuc);
                Assert.Equal(2, decrypt.DecryptedFiles.Count);
                Assert.Equal(ca.Cert("signer").Thumbprint, decrypt.SignedCert.Thumbprint);
                decrypt.DeleteTemp();
            }
            using (frmDecrypt other = new frmDecrypt())
            {
                Pfx(VSignTests.Get<ComboBox>(other, "cboCerts"), "signer");
                // The signer certificate is not a recipient, so Run returns false with an error.
                Assert.False(other.Run(output, out error));
                Assert.Equal("Chứng thư số giải mã không hợp lệ", error);
            }
        }
    }
}
