/*
 * Adds a decryption step to the verify dialog. A combo box lists the user's certificates that have
 * the data-encipherment usage and a private key. The overridden Prepare decrypts the chosen file
 * into a temporary file, and the inherited Run then verifies that file. Most public properties
 * re-expose the base results under decryption names, and DeleteTemp removes the decrypted file
 * after the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using SBX509;
using vSign.Version2;

namespace vSign
{
    /// <summary>
    /// Decrypts a file with Version2.Decrypter and a certificate of the user's own, then verifies
    /// the decrypted signed file as frmVerify does.
    /// </summary>
    public class frmDecrypt : frmVerify
    {
        private ComboBox cboCerts;
        private string decryptedFile;

        public List<string> DecryptedFiles
        {
            get { return FilesList; }
        }
        public XCert2 DecryptedCert { get; private set; }
        public X509Certificate2 SignedCert
        {
            get { return SignedCertificate; }
        }
        public X509Certificate2 TsaCert
        {
            get { return TspCertificate; }
        }
        public string TsaOrg
        {
            get { return TsaOrganization; }
        }

        public frmDecrypt()
        {
            this.Text = "Xác thực chữ ký/giải mã";
            frmSign.AddLabel(this, "Chứng thư số giải mã:", bottom);
            cboCerts = new ComboBox();
            cboCerts.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCerts.Location = new System.Drawing.Point(12, bottom + 20);
            cboCerts.Size = new System.Drawing.Size(440, 21);
            this.Controls.Add(cboCerts);
            frmSign.FillCertificates(cboCerts, StoreName.My, X509KeyUsageFlags.DataEncipherment, true);
            // bottom moves past the label and combo box so that AddOkCancel, called next, places
            // the buttons below them; AddOkCancel must come after this line.
            bottom += 54;
            AddOkCancel("Giải mã");
        }

        protected override string Prepare(string path)
        {
            DecryptedCert = cboCerts.SelectedItem as XCert2;
            if (DecryptedCert == null)
                throw new Exception("Chưa chọn chứng thư số giải mã.");
            TElX509Certificate cert = new TElX509Certificate();
            cert.FromX509Certificate2(DecryptedCert.Certificate);
            // GetTempFileName creates an empty file. Its path stays in decryptedFile, so
            // DeleteTemp can remove it even when DecryptFile throws after this line.
            decryptedFile = Path.GetTempFileName();
            Decrypter decrypter = new Decrypter(path, cert);
            decrypter.DecryptedFile = decryptedFile;
            decrypter.DecryptFile();
            return decryptedFile;
        }

        public override void DeleteTemp()
        {
            base.DeleteTemp();
            if (decryptedFile != null)
                File.Delete(decryptedFile);
        }
    }
}
