/*
 * Runs UpdateServer.exe under Mono on a free port to serve a folder holding update.json and
 * setup.msi. The updater's proxy setting is pointed at that server, and the test watches frmMain's
 * frameOn as checking and downloading move on. The installed version is read from the file the Run
 * value names, which is set to the updater's own assembly. A higher manifest version must give
 * UpdateInfo, and an equal one AlreadyUpToDate. The finally block kills the server and turns the
 * proxy off for later tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using VELTARA.PdfUpdater;
using Xunit;

namespace Tests
{
    /// <summary>The updater (005) checks for an update through its proxy setting, here the update-server stand-in.</summary>
    [Collection("CA")]
    public class UpdaterTests
    {
        private readonly CaFixture ca;

        public UpdaterTests(CaFixture ca) { this.ca = ca; }

        /// <summary>Pumps the window's messages until its background work leaves the given frames.</summary>
        private static Frame WaitWhile(frmMain form, params Frame[] busy)
        {
            // After 30 seconds the loop stops and returns whatever frame is current, so a hang
            // shows up as a wrong-frame assertion.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (Array.IndexOf(busy, VSignTests.Get<Frame>(form, "frameOn")) >= 0 && DateTime.Now < end)
            {
                // The message queue is pumped on the test thread so that updates posted to the
                // form can run.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return VSignTests.Get<Frame>(form, "frameOn");
        }

        [Fact]
        public void CheckAndDownloadUpdate()
        {
            string folder = ca.File("update");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "setup.msi"), "an unsigned setup");
            int port = CaFixture.FreePort();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateServer.exe");
            Process server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" {2}", exe, folder, port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Reading one line blocks until the server writes its first output, so requests are
            // not sent before it is listening.
            server.StandardOutput.ReadLine();
            // the installed version is the one of the file the Run key names: the updater's own, 1.0.0.0
            using (RegistryKey run = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                run.SetValue("vSignPdf", typeof(frmMain).Assembly.Location);
            // With the proxy on, every request goes to the local server, including the download
            // from the manifest's URL host.
            new VELTARA.Configuration.Configuration { UsedProxy = true, PxAddress = "127.0.0.1", PxPort = port }.Save();
            try
            {
                File.WriteAllText(Path.Combine(folder, "update.json"),
                    "{ \"Version\": \"1.0.0.1\", \"UpdateUrls\": [ \"http://pdfupdate.example/setup/vSignPdf/setup.msi\" ] }");
                using (frmMain form = new frmMain(false))
                {
                    Assert.Equal(Frame.UpdateInfo, WaitWhile(form, Frame.Checking));
                    VSignTests.Call(form, "btnUpdate_Click", null, EventArgs.Empty);
                    // no signature check passes here (no wintrust.dll under Mono): never the success frame
                    Assert.Equal(Frame.Error, WaitWhile(form, Frame.UpdateInfo, Frame.DownloadingSetup, Frame.InstallUpdates));
                }

                // An equal version with no download URLs must end in the up-to-date frame.
                File.WriteAllText(Path.Combine(folder, "update.json"), "{ \"Version\": \"1.0.0.0\", \"UpdateUrls\": [] }");
                using (frmMain form = new frmMain(false))
                {
                    Assert.Equal(Frame.AlreadyUpToDate, WaitWhile(form, Frame.Checking));
                    Assert.Equal("Bạn đang sử dụng phiên bản mới nhất.", VSignTests.Get<Label>(form, "lbTitle").Text);
                }
            }
            finally
            {
                server.Kill();
                new VELTARA.Configuration.Configuration { UsedProxy = false }.Save();
            }
        }
    }
}
