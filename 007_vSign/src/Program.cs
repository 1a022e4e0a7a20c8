/*
 * Starts the desktop app. It sets library licence values and shared folders under the common
 * application data directory, and reads command-line parameters into _Global: an action value plus
 * values from keys made of f and digits. It then runs VELTARAConfig.CheckingFirstRun, registers
 * skins and shows frmMain, so every _Global value is set before the form exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.UserSkins;
using DevExpress.Skins;
using VELTARA.Pki;

namespace vSign
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            SBUtils.__Global.SetLicenseKey(@"<SECUREBLACKBOX_LICENSE_KEY>");
            VELTARAUtiles.CrlDirectory = string.Format(@"{0}\vSign\Crl", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            VELTARAUtiles.License = @"<VELTARA_PKI_LICENSE>";
            _Global.WorkingDir = String.Format(@"{0}\vSign",Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));


            //Xá»­ lý tham sá»‘
            _Global.FileArgs = new List<string>() { };
            // Any exception during parsing is swallowed, so values collected before the failure
            // stay and the app still starts.
            try
            {
                Arguments argsCmd = new Arguments(args);
                foreach (string k in argsCmd.Parameters.Keys)
                {
                    if (k == "action")
                        _Global.Action = argsCmd.Parameters[k];
                    else
                    {
                        Regex rx = new Regex(@"^f{1}?([0-9]*=)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                        // Appending "=" makes the pattern's final "=" act as an end anchor, so
                        // "f12" becomes "f12=" and matches, while "file" becomes "file=" and fails
                        // because the f must be followed only by digits. IgnoreCase lets "F2"
                        // match too.
                        if(rx.IsMatch(String.Format("{0}=", k)))
                        {
                            _Global.FileArgs.Add(argsCmd.Parameters[k]);
                        }
                    }
                }
            }
            catch { }


            /// KHỞI TẠO VELTARA
            VELTARAConfig.CheckingFirstRun();


            DevExpress.UserSkins.BonusSkins.Register();
            DevExpress.Skins.SkinManager.EnableFormSkins();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Application.Run blocks until frmMain closes, so Main ends with the form.
            Application.Run(new frmMain());
        }
    }
}
