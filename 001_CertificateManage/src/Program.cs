/*
 * Registers the SecureBlackbox licence and DevExpress skins, sets visual styles, then runs the
 * Main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace CertificateManage
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            SBUtils.__Global.SetLicenseKey(@"<SECUREBLACKBOX_LICENSE_KEY>");
            DevExpress.UserSkins.BonusSkins.Register();
            DevExpress.Skins.SkinManager.EnableFormSkins();
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
