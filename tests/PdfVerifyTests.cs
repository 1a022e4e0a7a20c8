/*
 * Opens signed PDFs in PdfViewer with online checking against the CA and reads the status that
 * SignatureVerified reports. The test expects 1 for a timestamped pair, 2 without a timestamp, and
 * 3 for a revoked signer, altered signed bytes, or an unsigned update between signatures. It also
 * checks that double-clicking a signature's page node moves to that page and draws it in
 * landscape. Finally it checks the labels and timestamp group of frmVerifier for a revoked and for
 * a timestamped signature.
 */
extern alias lgpl;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VELTARA.Pki.Pdf;
using VELTARA.PdfViewer;
using Xunit;

namespace Tests
{
    /// <summary>Verifying PDF signatures in the viewer (002): the signature tree with its status, and the one-signature dialog.
    /// Revocation is checked online against the stand-in CA's CRLs.</summary>
    [Collection("CA")]
    public class PdfVerifyTests
    {
        private readonly CaFixture ca;

        public PdfVerifyTests(CaFixture ca) { this.ca = ca; }

        /// <summary>A 2-page PDF (portrait, landscape) signed once per entry of signers (page i+1), each with a timestamp when timestamped.</summary>
        private string Signed(string name, bool timestamped, params string[] signers)
        {
            // Each pass copies the current file to .src and signs it back into the same file on
            // page i+1, so every signature is an incremental update on top of the previous one.
            string file = PdfViewerTests.MakePdf(ca.File(name), 595, 842, 842, 595);
            for (int i = 0; i < signers.Length; i++)
            {
                string source = ca.File(name + ".src");
                File.Copy(file, source, true);
                X509Certificate2 cert = new X509Certificate2(ca.File(signers[i] + ".pfx"), CaFixture.Password);
                new PdfSigner(source, file, cert) { UsedTsa = timestamped, TsaUrl = ca.Url("tsa") }.Sign(i + 1, 100, 100, 150, 50, 0);
            }
            return file;
        }

        /// <summary>A viewer on the form with the file opened through verify-on-open.</summary>
        private static PdfViewer Open(Form form, string file, SignatureVerifiedEventHandler verified = null)
        {
            // Online checking lets revocation be looked up in the CA's CRLs.
            PdfViewer viewer = new PdfViewer { AllowedOnlineChecking = true };
            // The handler is attached before OpenFile, because verification runs while the file
            // opens.
            viewer.SignatureVerified += verified;
            form.Controls.Add(viewer);
            viewer.OpenFile(file, false);
            return viewer;
        }

        private static int VerifyOnOpen(string file)
        {
            // Ends up holding the status of the last event raised, or 0 if none is raised.
            int status = 0;
            using (Form form = new Form { Tag = "" })
                Open(form, file, (s, e) => status = e.VerifyStatus);
            return status;
        }

        [Fact]
        public void VerifyOnOpenGivesValidWarningOrError()
        {
            Assert.Equal(1, VerifyOnOpen(Signed("twice.pdf", true, "signer", "signer")));
            Assert.Equal(2, VerifyOnOpen(Signed("notimestamp.pdf", false, "signer")));
            Assert.Equal(3, VerifyOnOpen(Signed("revoked.pdf", true, "revoked")));

            // altered inside the signed range, then updated after it: each signature is marked modified once
            string changed = Signed("changed.pdf", true, "signer");
            byte[] pdf = File.ReadAllBytes(changed);
            int at = System.Text.Encoding.ASCII.GetString(pdf).IndexOf("(Page 1)");
            // "(Page 1)" has its digit at offset 6, so the page text becomes "(Page 7)" inside the
            // first signature's range.
            pdf[at + 6] = (byte)'7';
            File.WriteAllBytes(changed, pdf);
            // The appended comment falls after every signature, outside each signed range.
            File.AppendAllText(changed, "\n% appended\n");
            Assert.Equal(3, VerifyOnOpen(changed));

            // a revision that is no signature, between two signatures: both are marked modified
            string updated = Signed("updated.pdf", true, "signer");
            lgpl::iTextSharp.text.pdf.PdfReader reader = new lgpl::iTextSharp.text.pdf.PdfReader(updated);
            using (FileStream output = File.Create(ca.File("updated.src")))
            {
                // The true argument appends an incremental update that only sets the Title, so it
                // adds a revision without a signature.
                lgpl::iTextSharp.text.pdf.PdfStamper stamper = new lgpl::iTextSharp.text.pdf.PdfStamper(reader, output, '\0', true);
                stamper.MoreInfo = new lgpl::System.util.NullValueDictionary<string, string> { { "Title", "updated" } };
                stamper.Close();
            }
            reader.Close();
            // A second signature on page 2 then lands on top of that unsigned update.
            new PdfSigner(ca.File("updated.src"), updated, new X509Certificate2(ca.File("signer.pfx"), CaFixture.Password))
                { UsedTsa = true, TsaUrl = ca.Url("tsa") }.Sign(2, 100, 100, 150, 50, 0);
            Assert.Equal(3, VerifyOnOpen(updated));
        }

        [Fact]
        public void DoubleClickOnPageNodeGoesToThatPage()
        {
            using (Form form = new Form { Tag = "" })
            {
                PdfViewer viewer = Open(form, Signed("pagenode.pdf", false, "signer", "signer"));
                // The second top node belongs to the second signature; its page entry is the child
                // whose Tag is an int.
                TreeNode signature2 = VSignTests.Get<TreeView>(viewer, "treeSpatialTree").Nodes[1];
                TreeNode page = null;
                foreach (TreeNode node in signature2.Nodes)
                    if (node.Tag is int)
                        page = node;
                // A left-button event with a click count of 2 stands for the double-click.
                VSignTests.Call(viewer, "treeSpatialTree_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(page, MouseButtons.Left, 2, 0, 0));
                // Page index 2 is the second page, the one the second signature was placed on.
                Assert.Equal(2, viewer.CurrentPageIndex);

                // back one page, then the node again: the landscape page 2 is drawn
                viewer.GotoPreviousPage();
                // After stepping back a page, the same node must bring back page 2.
                VSignTests.Call(viewer, "treeSpatialTree_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(page, MouseButtons.Left, 2, 0, 0));
                PictureBox picture = (PictureBox)viewer.Controls.Find("picImage", true)[0];
                // Page 2 is 842 by 595, so the drawn picture is wider than it is tall.
                Assert.True(picture.Width > picture.Height);
            }
        }

        /// <summary>Shows frmVerifier for the file's first signature until its rows are filled.</summary>
        private static frmVerifier Dialog(string file)
        {
            // The dialog opens Signature1. The loop pumps messages for up to 30 seconds until
            // labelValidTime has text, which the test treats as the rows being filled.
            frmVerifier dialog = new frmVerifier(file, "Signature1", true, null);
            dialog.Show();
            DateTime end = DateTime.Now.AddSeconds(30);
            while (VSignTests.Get<Label>(dialog, "labelValidTime").Text.Length == 0 && DateTime.Now < end)
                Application.DoEvents();
            return dialog;
        }

        [Fact]
        public void DialogFillsRowsAndShowsTimestampOnlyWhenThere()
        {
            using (frmVerifier dialog = Dialog(Signed("dialog-revoked.pdf", false, "revoked")))
            {
                // A revoked signer without a timestamp fills the revocation and validity labels
                // with the Vietnamese texts compared here and keeps the timestamp group hidden.
                Assert.StartsWith("Chứng thư bị coi là thu hồi", VSignTests.Get<Label>(dialog, "labelCRLList").Text);
                Assert.Equal("Không thể xác nhận chữ ký ", VSignTests.Get<Label>(dialog, "labelValid").Text);
                Assert.False(VSignTests.Get<GroupBox>(dialog, "groupBoxKyNoiBo").Visible);
            }
            using (frmVerifier dialog = Dialog(Signed("dialog-timestamped.pdf", true, "signer")))
            {
                Assert.Equal("Chứng thư vẫn còn hiệu lực cho tới hiện tại.", VSignTests.Get<Label>(dialog, "labelCRLList").Text);
                // With a timestamp, the group box becomes visible.
                Assert.True(VSignTests.Get<GroupBox>(dialog, "groupBoxKyNoiBo").Visible);
            }
        }
    }
}
