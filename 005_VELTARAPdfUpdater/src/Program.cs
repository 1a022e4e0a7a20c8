using System;
using System.Windows.Forms;

namespace VELTARA.PdfUpdater
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. "/silent": check without a window, which then shows only
        /// when there is an update (frmMain shows itself otherwise, and closes itself when a silent check finds none).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain form = new frmMain(args.Length > 0 && args[0].Equals("/silent", StringComparison.OrdinalIgnoreCase));
            form.Disposed += delegate { Application.ExitThread(); };
            Application.Run();
        }
    }
}
