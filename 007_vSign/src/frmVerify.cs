/*
 * Verifies one chosen file and exposes the outcome as properties. Run asks the virtual Prepare for
 * the file to check, which here returns the path unchanged and in frmDecrypt decrypts it. Run then
 * drives a Verifier: it verifies, reads the times and certificates, lists the carried files, and
 * checks the signer's certificate and the TSA's certificate when present. A thrown exception
 * becomes the error text and a Tinhtrangxacthuc value. DeleteTemp must be called afterwards to
 * remove the Verifier's unzip folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELTARA.Pki;
using vSign.Version2;

namespace vSign
{
    /// <summary>
    /// Verifies a signed file with Version2.Verifier: the signature, the files it carries, and the
    /// signer's and TSA's certificates through the CRL and proxy settings.
    /// </summary>
    public class frmVerify : XtraForm
    {
        protected TextBox txtFile;
        protected int bottom;
        /// <summary>
        /// Kept after Run so that DeleteTemp can remove the folder this Verifier unzipped into.
        /// </summary>
        private Verifier verifier;

        /// <summary>0 verified; 1 the certificates could not be checked (CRL unavailable); -1 failed.</summary>
        public int Tinhtrangxacthuc { get; private set; }
        public string VerifiedFile { get; private set; }
        public List<string> FilesList { get; private set; }
        public X509Certificate2 SignedCertificate { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public X509Certificate2 TspCertificate { get; private set; }
        public string TsaOrganization { get; private set; }
        public DateTime SigningTime { get; private set; }

        public frmVerify()
        {
            // Starts empty so FilesList is not null even when verification fails before the files
            // are listed.
            FilesList = new List<string>();
            InitializeComponent();
            // A file named on the command line is taken once.
            if (_Global.FileArgs != null && _Global.FileArgs.Count > 0)
            {
                txtFile.Text = _Global.FileArgs[0];
                _Global.FileArgs.Clear();
            }
        }

        /// <summary>The signed file to verify, made from the chosen file.</summary>
        protected virtual string Prepare(string path)
        {
            return path;
        }

        /// <summary>
        /// Verifies the file. False when it could not be read at all; otherwise the results are
        /// filled and error holds the reason of a failure.
        /// </summary>
        internal bool Run(string path, out string error)
        {
            error = null;
            VerifiedFile = path;
            string signedFile;
            try
            {
                // A failure here, such as no decryption certificate chosen, leaves nothing to
                // verify. Run then returns false and the dialog closes with Abort.
                signedFile = Prepare(path);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
            VELTARAConfig config = new VELTARAConfig();
            verifier = new Verifier(signedFile);
            // The proxy and CRL address are passed only when their settings are on, and null
            // otherwise.
            verifier.Proxy = config.UseProxy ? config.Proxy : null;
            verifier.CrlUrl = config.UseCrl ? config.CrlUrl : null;
            try
            {
                // The order of these steps decides what is filled on failure. An exception in
                // CheckSignedCert leaves the times, certificates and FilesList already set, while
                // one in Verify leaves them as they were before Run.
                verifier.Verify();
                SigningTime = verifier.SigningTime;
                TimeStamp = verifier.TspTime;
                SignedCertificate = verifier.SignedCert.ToX509Certificate2(false);
                if (verifier.TsaCert != null)
                {
                    TspCertificate = verifier.TsaCert.ToX509Certificate2(false);
                    TsaOrganization = verifier.TsaCert.SubjectName.Organization;
                }
                verifier.GetFilesList();
                FilesList = verifier.FilesList;
                verifier.CheckSignedCert();
                if (verifier.TsaCert != null)
                    verifier.CheckTsaCert();
                Tinhtrangxacthuc = 0;
            }
            catch (VELTARAException ex)
            {
                // For example, code 13 gives 1, while 10, 15 or 9 give -1, because the code must
                // exceed 10 and end in 1 to 4.
                error = ex.Message;
                // 11-14 and 21-24: the CRL could not be had, so the certificate is not judged.
                Tinhtrangxacthuc = ex.Code > 10 && ex.Code % 10 >= 1 && ex.Code % 10 <= 4 ? 1 : -1;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                Tinhtrangxacthuc = -1;
            }
            // Returns true even when verification failed; the caller tells the outcome from
            // Tinhtrangxacthuc and error.
            return true;
        }

        public virtual void DeleteTemp()
        {
            if (verifier != null)
                verifier.DeleteFolderUnzip();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error;
            bool done = Run(txtFile.Text.Trim(), out error);
            // The warning also appears for status 1, so the user sees why the certificates were
            // not judged, and the dialog still closes with OK.
            if (error != null)
                MessageBox.Show(error, "vSign - F", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            DialogResult = done ? DialogResult.OK : DialogResult.Abort;
        }

        /// <summary>Puts OK and Cancel under the controls placed so far.</summary>
        protected void AddOkCancel(string okText)
        {
            frmSign.AddButton(this, okText, 266, bottom, new EventHandler(btnOK_Click));
            Button btnCancel = frmSign.AddButton(this, "Hủy", 362, bottom, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(464, bottom + 37);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            frmSign.AddLabel(this, "Tệp cần kiểm tra:", 12);
            txtFile = new TextBox();
            txtFile.Location = new Point(12, 32);
            txtFile.Size = new Size(344, 20);
            this.Controls.Add(txtFile);
            frmSign.AddButton(this, "Chọn tệp...", 362, 30, new EventHandler(btnBrowse_Click));
            bottom = 66;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Xác thực chữ ký";
            if (GetType() == typeof(frmVerify))
                AddOkCancel("Xác thực");
            this.ResumeLayout(false);
        }
    }
}
