using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using CertificateManage;
using SBXMLCore;

namespace TrayIcon
{
    /// <summary>
    /// Tray program: its menu signs an XML file with a certificate of the user's store through
    /// clsSignXml, and exits.
    /// </summary>
    static class Program
    {
        private static NotifyIcon trayIcon;

        [STAThread]
        static void Main()
        {
            SBUtils.__Global.SetLicenseKey(@"<SECUREBLACKBOX_LICENSE_KEY>");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Ký tệp XML...", null, delegate { SignXmlFile(); });
            menu.Items.Add("Thoát", null, delegate { trayIcon.Visible = false; Application.Exit(); });
            trayIcon = new NotifyIcon();
            trayIcon.Icon = Icon.FromHandle(Properties.Resources.logo.GetHicon());
            trayIcon.Text = "vSign";
            trayIcon.ContextMenuStrip = menu;
            trayIcon.Visible = true;
            Application.Run();
        }

        private static void SignXmlFile()
        {
            string file;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "XML (*.xml)|*.xml|*.*|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                file = dialog.FileName;
            }
            string certName = ChooseCertificate();
            if (certName == null)
                return;
            string message;
            try
            {
                string output = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + "_signed.xml");
                int result = Sign(file, certName, output);
                message = result == 0 ? "Ký thành công: " + output : ResultMessage(result);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            MessageBox.Show(message, "vSign", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Signs the XML file with the certificate found by name; writes DocumentSign to output on success.</summary>
        internal static int Sign(string file, string certName, string output)
        {
            clsSignXml signer = new clsSignXml();
            TElXMLDOMDocument document = new TElXMLDOMDocument();
            using (FileStream stream = File.OpenRead(file))
                document.LoadFromStream(stream);
            signer.Document = document;
            signer.Certificate = clsStatic.Find_Certificate(certName);
            signer.UseTimeStamp = clsConfig.UseTimeStamp ? clsConfig.TimeStampServer : null;
            int result = signer.SignXml();
            if (result == 0)
            {
                using (FileStream stream = File.Create(output))
                    signer.DocumentSign.SaveToStream(stream);
            }
            return result;
        }

        /// <summary>The meaning of clsSignXml.SignXml's result code.</summary>
        internal static string ResultMessage(int result)
        {
            switch (result)
            {
                case 1: return "Chứng thư số không có khóa bí mật.";
                case 3: return "Không tạo được chữ ký.";
                case 4: return "Không kết nối được máy chủ proxy.";
                case 5: return "Không kết nối được máy chủ cấp dấu thời gian.";
                case 6: return "Không tìm thấy máy chủ cấp dấu thời gian.";
                default: return "Không lưu được chữ ký.";
            }
        }

        /// <summary>Lets the user pick a certificate of the personal store; its common name, or null.</summary>
        private static string ChooseCertificate()
        {
            using (Form form = new Form())
            {
                ComboBox certs = new ComboBox();
                certs.DropDownStyle = ComboBoxStyle.DropDownList;
                certs.SetBounds(12, 12, 360, 21);
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 cert in store.Certificates)
                    certs.Items.Add(cert.GetNameInfo(X509NameType.SimpleName, false));
                store.Close();
                if (certs.Items.Count > 0)
                    certs.SelectedIndex = 0;
                Button ok = new Button();
                ok.SetBounds(297, 44, 75, 25);
                ok.Text = "Ký";
                ok.DialogResult = DialogResult.OK;
                form.Controls.AddRange(new Control[] { certs, ok });
                form.AcceptButton = ok;
                form.ClientSize = new Size(384, 81);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Text = "Chọn chứng thư số ký";
                return form.ShowDialog() == DialogResult.OK ? certs.SelectedItem as string : null;
            }
        }
    }
}
