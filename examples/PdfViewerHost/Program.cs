// Example host of the PDF viewer controls (README): PdfViewerHost.exe PdfViewer|PdfViewer4Cmnt|PdfViewerSigner FILE.pdf [TAG] [--verify]
// puts the control on a form whose Tag the controls compare (empty string, or e.g. "CMNT"), opens the file (with --verify
// through the control's verify-on-open) and writes the events the control raises to the console; a placed signature opens
// frmSign at that box. Certificate checking follows the saved settings (online CRL download, extra CRL files).
// PdfViewerHost.exe frmConverter opens the Office-to-PDF dialog; PdfViewerHost.exe frmRevisionViewer SIGNED.pdf extracts the
// revision of the file's first signature to a temporary file and shows it in frmRevisionViewer.
using System;
using System.IO;
using System.Windows.Forms;
using VELTARA.PdfViewer;

static class Program
{
    /// <summary>
    /// Default signature box size in pixels, used for the blank signature image and whenever a
    /// placed box reports zero width or height.
    /// </summary>
    const int SignatureWidth = 150, SignatureHeight = 50;

    [STAThread]
    static void Main(string[] args)
    {
        // args[0] picks the mode. The two dialog modes return before the viewer form is built, so
        // they take no TAG or --verify.
        if (args[0] == "frmConverter")
        {
            using (frmConverter converter = new frmConverter())
                Console.WriteLine("frmConverter: {0} {1}", converter.ShowDialog(), converter.PdfPath);
            return;
        }
        if (args[0] == "frmRevisionViewer")
        {
            ShowRevision(args[1]);
            return;
        }
        string file = args[1];
        // --verify counts only after the file argument, at index 2 or later; for example,
        // "PdfViewer a.pdf CMNT --verify" finds it at 3.
        bool verify = Array.IndexOf(args, "--verify") > 1;
        VELTARA.Configuration.Configuration config = new VELTARA.Configuration.Configuration();
        // A third argument becomes the Tag unless it is --verify, so "PdfViewer a.pdf --verify"
        // gets an empty Tag.
        Form form = new Form { Text = args[0] + " - " + file, Width = 1000, Height = 800, Tag = args.Length > 2 && args[2] != "--verify" ? args[2] : "" };
        Control viewer;
        Action open;
        // Any first argument other than the two viewer names falls through to PdfViewerSigner.
        switch (args[0])
        {
            case "PdfViewer":
                PdfViewer pdfViewer = new PdfViewer();
                pdfViewer.SetSignatureImage(new System.Drawing.Bitmap(SignatureWidth, SignatureHeight), SignatureWidth, SignatureHeight);
                pdfViewer.SignatureAdded += SignAt(file);
                pdfViewer.CommentAdded += Report("CommentAdded");
                pdfViewer.NumberAdded += Report("NumberAdded");
                pdfViewer.DateAdded += Report("DateAdded");
                pdfViewer.SignatureVerified += Verified;
                pdfViewer.AllowedOnlineChecking = config.AllowedOnlineCheckingCert;
                pdfViewer.AdditionalCRLs = config.AdditionalCrls;
                pdfViewer.FileLoaded += delegate { Console.WriteLine("FileLoaded: {0} pages", pdfViewer.TotalPages); };
                viewer = pdfViewer;
                // PdfViewer and PdfViewerSigner receive !verify, whereas PdfViewer4Cmnt below
                // receives verify unchanged.
                open = () => pdfViewer.OpenFile(file, !verify);
                break;
            case "PdfViewer4Cmnt":
                PdfViewer4Cmnt commentViewer = new PdfViewer4Cmnt();
                commentViewer.SignatureAdded += SignAt(file);
                commentViewer.SignatureVerified += Verified;
                commentViewer.AllowedOnlineChecking = config.AllowedOnlineCheckingCert;
                commentViewer.AdditionalCRLs = config.AdditionalCrls;
                commentViewer.FileLoaded += delegate { Console.WriteLine("FileLoaded"); };
                viewer = commentViewer;
                open = () => commentViewer.OpenFile(file, verify);
                break;
            default:
                PdfViewerSigner signerViewer = new PdfViewerSigner();
                signerViewer.SetSignatureImage(new System.Drawing.Bitmap(SignatureWidth, SignatureHeight), SignatureWidth, SignatureHeight);
                signerViewer.SignatureAdded += SignAt(file);
                signerViewer.NumberAdded += Report("NumberAdded");
                signerViewer.DateAdded += Report("DateAdded");
                signerViewer.SignatureVerified += Verified;
                signerViewer.AllowedOnlineChecking = config.AllowedOnlineCheckingCert;
                signerViewer.AdditionalCRLs = config.AdditionalCrls;
                signerViewer.FileLoaded += delegate { Console.WriteLine("FileLoaded: {0} pages", signerViewer.TotalPages); };
                viewer = signerViewer;
                // The two leading true arguments are fixed; only the last one follows --verify.
                open = () => signerViewer.OpenFile(file, true, true, !verify);
                break;
        }
        viewer.Dock = DockStyle.Fill;
        form.Controls.Add(viewer);
        // Opening waits for Shown, which fires after the form is first displayed. Any exception is
        // printed instead of ending the message loop.
        form.Shown += delegate
        {
            try { open(); }
            catch (Exception ex) { Console.WriteLine("Error: " + ex.Message); }
        };
        Application.Run(form);
    }

    static void ShowRevision(string file)
    {
        // GetTempFileName creates the target file, which is then overwritten with the extracted
        // revision.
        string revision = Path.GetTempFileName();
        iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(file);
        // Only the first name from GetSignatureNames is used, and the extracted revision is the
        // file as it stood when that signature was applied.
        string name = reader.AcroFields.GetSignatureNames()[0];
        using (Stream extracted = reader.AcroFields.ExtractRevision(name))
        using (FileStream output = File.Create(revision))
            extracted.CopyTo(output);
        // The reader is closed only after the revision stream has been copied, and before the
        // viewer runs.
        reader.Close();
        Application.Run(new frmRevisionViewer(revision, name));
        // After the viewer window closes, the console reports whether the temporary revision file
        // still exists.
        Console.WriteLine("frmRevisionViewer: {0} {1}", revision, File.Exists(revision) ? "kept" : "deleted");
    }

    /// <summary>
    /// Returns a fresh handler for each event name, so one formatter serves SignatureAdded,
    /// CommentAdded, NumberAdded and DateAdded.
    /// </summary>
    static AddSignatureEventHandler Report(string name)
    {
        return (sender, e) => Console.WriteLine("{0}: page {1}, llx {2}, lly {3}, width {4}, height {5}, rotation {6}",
            name, e.PageIndex, e.Llx, e.Lly, e.Width, e.Height, e.Rotation);
    }

    static AddSignatureEventHandler SignAt(string file)
    {
        // Prints the box first, then shows frmSign modally, so the viewer's event call waits until
        // that dialog closes.
        return (sender, e) =>
        {
            Report("SignatureAdded")(sender, e);
            // A zero width or height falls back to the default; for example, a box with width 0
            // and height 80 opens frmSign with 150 by 80.
            using (frmSign sign = new frmSign(file, e.PageIndex, e.Llx, e.Lly,
                e.Width != 0 ? e.Width : SignatureWidth, e.Height != 0 ? e.Height : SignatureHeight, e.Rotation))
                Console.WriteLine("frmSign: {0}", sign.ShowDialog());
        };
    }

    static void Verified(object sender, SignatureVerifiedEventArgs e)
    {
        Console.WriteLine("SignatureVerified: status {0}", e.VerifyStatus);
    }
}
