/*
 * Exercises three library dialogs against files in the CA folder. frmConverter turns a generated
 * Word file into a PDF, both through its button with a message-pumping wait and directly through
 * its DoWork handler; PdfConverter.Excel2PDF must reject a missing file. frmRevisionViewer opens
 * the first revision extracted from a twice-signed PDF and deletes that file on close. frmSign
 * must keep a chosen certificate when its drop-down opens.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using VELTARA.Pki.Pdf;
using VELTARA.PdfViewer;
using Xunit;

namespace Tests
{
    /// <summary>The library dialogs of 002: Office to PDF (through the Office stand-in, i.e. LibreOffice), one signed revision and the sign dialog.</summary>
    [Collection("CA")]
    public class PdfDialogTests
    {
        private readonly CaFixture ca;

        public PdfDialogTests(CaFixture ca) { this.ca = ca; }

        /// <summary>A one-paragraph Word document.</summary>
        private static void MakeDocx(string path, string text)
        {
            // Writes the three parts a minimal WordprocessingML package needs: content types, the
            // package relationship to the main part, and the main part with one run of text.
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Action<string, string> add = (name, xml) =>
                {
                    // UTF-8 without a byte-order mark, so each part begins directly with its XML.
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                        writer.Write(xml);
                };
                add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                add("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"r1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                // The text is inserted without escaping, so it must contain no XML markup
                // characters.
                add("word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p><w:r><w:t>"
                    + text + "</w:t></w:r></w:p></w:body></w:document>");
            }
        }

        [Fact]
        public void ConverterMakesPdfAndReportsMissingFile()
        {
            MakeDocx(ca.File("letter.docx"), "Hello");
            using (frmConverter converter = new frmConverter())
            {
                VSignTests.Get<TextBox>(converter, "txtWordFilePath").Text = ca.File("letter.docx");
                VSignTests.Get<TextBox>(converter, "txtPdfFilePath").Text = ca.File("letter-out.pdf");
                converter.Show();
                // The click only starts the conversion. The loop pumps messages for up to 120
                // seconds until DialogResult turns OK, and the assert then shows whether it did.
                VSignTests.Call(converter, "btnOk_Click", null, EventArgs.Empty);
                DateTime end = DateTime.Now.AddSeconds(120);
                while (converter.DialogResult != DialogResult.OK && DateTime.Now < end)
                    Application.DoEvents();
                Assert.Equal(DialogResult.OK, converter.DialogResult);
            }
            // The output must begin with the four-byte PDF header.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(ca.File("letter-out.pdf")), 0, 4));

            // an upper-case extension names a Word file too
            MakeDocx(ca.File("upper.DOCX"), "Hello");
            using (frmConverter converter = new frmConverter())
            {
                VSignTests.Get<TextBox>(converter, "txtWordFilePath").Text = ca.File("upper.DOCX");
                VSignTests.Get<TextBox>(converter, "txtPdfFilePath").Text = ca.File("upper.pdf");
                // Calling DoWork directly on the test thread with a null argument; a null Result
                // is what the test requires for the upper-case ".DOCX" name.
                System.ComponentModel.DoWorkEventArgs work = new System.ComponentModel.DoWorkEventArgs(null);
                VSignTests.Call(converter, "bgWorker_DoWork", null, work);
                Assert.Null(work.Result);
            }

            // Assert.Throws matches the exact type, so Excel2PDF must throw a plain Exception,
            // whose message starts with the Vietnamese text checked next.
            Exception missing = Assert.Throws<Exception>(() => PdfConverter.Excel2PDF(ca.File("missing.xlsx"), ca.File("missing.pdf")));
            Assert.StartsWith("Tập tin không tồn tại", missing.Message);
        }

        [Fact]
        public void RevisionViewerShowsFirstRevisionAndDeletesIt()
        {
            // Two pages of 595 by 842 points, that is A4 portrait.
            string plain = PdfViewerTests.MakePdf(ca.File("revisions.pdf"), 595, 842, 595, 842);
            X509Certificate2 cert = new X509Certificate2(ca.File("signer.pfx"), CaFixture.Password);
            new PdfSigner(plain, ca.File("revisions1.pdf"), cert).Sign(1, 100, 100, 150, 50, 0);
            // The first signed file is the input of the second signing, so the result holds two
            // revisions with one signature on each page.
            new PdfSigner(ca.File("revisions1.pdf"), ca.File("revisions2.pdf"), cert).Sign(2, 100, 100, 150, 50, 0);

            string revision = ca.File("revision.tmp");
            // Signature1's revision is the file's bytes up to the end of the first signature; it
            // is copied to a temporary file for the dialog.
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(ca.File("revisions2.pdf"));
            using (Stream extracted = reader.AcroFields.ExtractRevision("Signature1"))
            using (FileStream output = File.Create(revision))
                extracted.CopyTo(output);
            reader.Close();

            using (frmRevisionViewer form = new frmRevisionViewer(revision, "Signature1"))
            {
                form.Show();
                Application.DoEvents();
                RevisionViewer viewer = VSignTests.Get<RevisionViewer>(form, "revisionViewer1");
                // The revision keeps both pages but only the one signature, so the private
                // signature tree read by reflection holds a single node.
                Assert.Equal(2, viewer.TotalPages);
                Assert.Single(((TreeView)typeof(PdfViewer).GetField("treeSpatialTree", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(viewer)).Nodes);
                Assert.Equal("Signature1", form.Text);
                form.Close();
            }
            // Closing the form deletes the revision file it was given.
            Assert.False(File.Exists(revision));
        }

        [Fact]
        public void SignDialogKeepsTheChosenCertificateWhenItsListOpens()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            // Two certificates in the personal store give the list at least two entries, so
            // choosing the last one is a real change.
            store.Add(ca.Cert("signer"));
            store.Add(ca.Cert("revoked"));
            store.Close();
            using (frmSign sign = new frmSign(PdfViewerTests.MakePdf(ca.File("tochoose.pdf"), 595, 842), 1, 100, 100, 150, 50, 0))
            {
                sign.Show();
                ComboBox certs = VSignTests.Get<ComboBox>(sign, "drpCerts");
                // Pumps messages at least once, then for up to 30 seconds while the combo stays
                // disabled, and reports whether it became enabled again.
                Func<bool> checkDone = () =>
                {
                    DateTime end = DateTime.Now.AddSeconds(30);
                    do
                        Application.DoEvents();
                    while (!certs.Enabled && DateTime.Now < end);
                    return certs.Enabled;
                };
                Assert.True(checkDone());
                // Selecting the last entry may start more work that disables the combo again,
                // hence the second wait.
                certs.SelectedIndex = certs.Items.Count - 1;
                Assert.True(checkDone());
                VSignTests.Call(sign, "drpCerts_DropDown", certs, EventArgs.Empty);
                // Opening the list must leave the chosen entry selected.
                Assert.Equal(certs.Items.Count - 1, certs.SelectedIndex);
            }
        }
    }
}
