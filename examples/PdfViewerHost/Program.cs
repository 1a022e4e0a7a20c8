// Example host of the PDF viewer controls (README): PdfViewerHost.exe PdfViewer|PdfViewer4Cmnt|PdfViewerSigner FILE.pdf [TAG]
// puts the control on a form whose Tag the controls compare (empty string, or e.g. "CMNT"), opens the file and
// writes the events the control raises to the console.
using System;
using System.Windows.Forms;
using VELTARA.PdfViewer;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string file = args[1];
        Form form = new Form { Text = args[0] + " - " + file, Width = 1000, Height = 800, Tag = args.Length > 2 ? args[2] : "" };
        Control viewer;
        Action open;
        switch (args[0])
        {
            case "PdfViewer":
                PdfViewer pdfViewer = new PdfViewer();
                pdfViewer.SignatureAdded += Report("SignatureAdded");
                pdfViewer.CommentAdded += Report("CommentAdded");
                pdfViewer.NumberAdded += Report("NumberAdded");
                pdfViewer.DateAdded += Report("DateAdded");
                pdfViewer.SignatureVerified += Verified;
                pdfViewer.FileLoaded += delegate { Console.WriteLine("FileLoaded: {0} pages", pdfViewer.TotalPages); };
                viewer = pdfViewer;
                open = () => pdfViewer.OpenFile(file);
                break;
            case "PdfViewer4Cmnt":
                PdfViewer4Cmnt commentViewer = new PdfViewer4Cmnt();
                commentViewer.SignatureAdded += Report("SignatureAdded");
                commentViewer.SignatureVerified += Verified;
                commentViewer.FileLoaded += delegate { Console.WriteLine("FileLoaded"); };
                viewer = commentViewer;
                open = () => commentViewer.OpenFile(file);
                break;
            default:
                PdfViewerSigner signerViewer = new PdfViewerSigner();
                signerViewer.SignatureAdded += Report("SignatureAdded");
                signerViewer.NumberAdded += Report("NumberAdded");
                signerViewer.DateAdded += Report("DateAdded");
                signerViewer.SignatureVerified += Verified;
                signerViewer.FileLoaded += delegate { Console.WriteLine("FileLoaded: {0} pages", signerViewer.TotalPages); };
                viewer = signerViewer;
                open = () => signerViewer.OpenFile(file, true, true, true);
                break;
        }
        viewer.Dock = DockStyle.Fill;
        form.Controls.Add(viewer);
        form.Shown += delegate
        {
            try { open(); }
            catch (Exception ex) { Console.WriteLine("Error: " + ex.Message); }
        };
        Application.Run(form);
    }

    static AddSignatureEventHandler Report(string name)
    {
        return (sender, e) => Console.WriteLine("{0}: page {1}, llx {2}, lly {3}, width {4}, height {5}, rotation {6}",
            name, e.PageIndex, e.Llx, e.Lly, e.Width, e.Height, e.Rotation);
    }

    static void Verified(object sender, SignatureVerifiedEventArgs e)
    {
        Console.WriteLine("SignatureVerified: status {0}", e.VerifyStatus);
    }
}
