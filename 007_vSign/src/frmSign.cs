/*
 * Provides the signing dialog and the static helpers that the other dialogs share. The user picks
 * files, a personal certificate with the non-repudiation usage and a private key, and an output
 * path. btnOK_Click validates these choices and calls the virtual Process, which subclasses
 * override to add steps around the static Sign. Sign zips the files and signs an XML skeleton that
 * holds the zip's hash. Only after signing does it insert the zip as Base64.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using SBX509;
using SBXMLAdESIntf;
using SBXMLCore;
using SBXMLSec;
using SBXMLSig;
using SBXMLTransform;
using VELTARA.Pki;

namespace vSign
{
    /// <summary>
    /// Signs files: they are zipped into one XML document (the zip in DocumentData, its SHA512 in
    /// Value) that carries an enveloped XAdES signature made over the document with DocumentData
    /// empty, the form Version2.Verifier reads.
    /// </summary>
    public class frmSign : XtraForm
    {
        protected ListBox lstFiles;
        protected ComboBox cboCerts;
        protected TextBox txtOutput;
        protected Button btnOK;
        protected Button btnCancel;
        /// <summary>
        /// Y coordinate below the last placed control. Subclasses add their controls at bottom,
        /// advance it, and then call AddOkCancel.
        /// </summary>
        protected int bottom;

        public List<string> FilesList { get; private set; }
        public string SignedFilePath { get; private set; }
        public XCert2 SignedCertificate { get; private set; }

        public frmSign()
        {
            InitializeComponent();
            FillCertificates(cboCerts, StoreName.My, X509KeyUsageFlags.NonRepudiation, true);
            // Files named on the command line are taken once.
            if (_Global.FileArgs != null)
            {
                foreach (string f in _Global.FileArgs)
                    lstFiles.Items.Add(f);
                _Global.FileArgs.Clear();
                // OutputExtension is virtual and dispatches to the subclass even from this base
                // constructor, so C:\a\report.docx becomes C:\a\report.xml here and
                // C:\a\report.p7m in frmEncrypt.
                UpdateOutput();
            }
        }

        /// <summary>Extension of the file the dialog writes.</summary>
        protected virtual string OutputExtension
        {
            get { return ".xml"; }
        }

        /// <summary>Lists the store's certificates with the key usage (and a private key when asked).</summary>
        internal static void FillCertificates(ComboBox box, StoreName storeName, X509KeyUsageFlags usage, bool privateKey)
        {
            X509Store store = new X509Store(storeName, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 cert in store.Certificates)
            {
                XCert2 xcert = new XCert2(cert);
                // A certificate is listed when it has at least one of the requested usage bits;
                // with privateKey true it must also have a private key.
                if ((xcert.KeyUsages & usage) != 0 && (!privateKey || cert.HasPrivateKey))
                    box.Items.Add(xcert);
            }
            store.Close();
            // The first match is preselected. With no match the box stays empty and SelectedItem
            // is null, which the callers report as no certificate chosen.
            if (box.Items.Count > 0)
                box.SelectedIndex = 0;
        }

        private void UpdateOutput()
        {
            // This runs after files are added but not after one is removed. The output name
            // therefore follows the first listed file and overwrites any path typed by hand.
            if (lstFiles.Items.Count > 0)
                txtOutput.Text = Path.ChangeExtension((string)lstFiles.Items[0], OutputExtension);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    lstFiles.Items.AddRange(dialog.FileNames);
                    UpdateOutput();
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstFiles.SelectedIndex >= 0)
                lstFiles.Items.RemoveAt(lstFiles.SelectedIndex);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> files = new List<string>();
            foreach (string f in lstFiles.Items)
                files.Add(f);
            XCert2 cert = cboCerts.SelectedItem as XCert2;
            // The checks run in order and only the first problem is reported: no files, then no
            // certificate, then an empty output path.
            string error = files.Count == 0 ? "Chưa chọn tệp cần ký." : cert == null ? "Chưa chọn chứng thư số ký." :
                txtOutput.Text.Trim() == "" ? "Chưa chọn tệp lưu kết quả." : null;
            try
            {
                // Exceptions from Process, including those thrown by subclass overrides, end in
                // the same warning box and leave the dialog open.
                if (error == null)
                {
                    Process(files, cert, txtOutput.Text.Trim());
                    DialogResult = DialogResult.OK;
                    return;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            MessageBox.Show(error, "vSign - F", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>Signs the files into output and fills the results.</summary>
        internal virtual void Process(List<string> files, XCert2 cert, string output)
        {
            Sign(files, cert, output, new VELTARAConfig());
            FilesList = files;
            SignedFilePath = output;
            SignedCertificate = cert;
        }

        /// <summary>
        /// Writes the signed file; with the timestamp setting on, the signature gets a timestamp
        /// from the TSA, through the proxy when that setting is on.
        /// </summary>
        internal static void Sign(List<string> files, XCert2 cert, string output, VELTARAConfig config)
        {
            // GetTempFileName creates the file, so it is deleted at once and only the free path
            // goes to Zipper. The finally block deletes it again, so the temporary zip does not
            // outlive the read.
            string zipPath = Path.GetTempFileName();
            File.Delete(zipPath);
            byte[] zip;
            try
            {
                new Zipper(zipPath).Zip(files);
                zip = File.ReadAllBytes(zipPath);
            }
            finally
            {
                File.Delete(zipPath);
            }

            TElXMLDOMDocument document = new TElXMLDOMDocument();
            // The signed skeleton holds only the SHA512 hash of the zip in Value and an empty
            // DocumentData, so the signature covers the zip only through that hash.
            string xml = string.Format("<SignedDocument><Value>{0}</Value><DocumentData></DocumentData></SignedDocument>", _Global.Hash(zip, "SHA512"));
            document.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes(xml)));

            TElXMLReference reference = new TElXMLReference();
            reference.DigestMethod = 1;
            // An empty URI with the enveloped-signature transform signs the whole document apart
            // from the Signature element itself.
            reference.URI = "";
            reference.URINode = document.DocumentElement;
            reference.TransformChain.Add(new TElXMLEnvelopedSignatureTransform());
            TElXMLReferenceList references = new TElXMLReferenceList();
            references.Add(reference);

            TElX509Certificate signingCert = new TElX509Certificate();
            signingCert.FromX509Certificate2(cert.Certificate);
            TElXMLSigner signer = new TElXMLSigner();
            signer.SignatureType = 2;
            signer.CanonicalizationMethod = 1;
            signer.SignatureMethodType = 0;
            signer.SignatureMethod = 2;
            signer.References = references;
            signer.IncludeKey = true;
            TElXMLKeyInfoX509Data keyInfo = new TElXMLKeyInfoX509Data(true);
            keyInfo.Certificate = signingCert;
            signer.KeyData = keyInfo;

            TElXAdESSigner xades = new TElXAdESSigner();
            signer.XAdESProcessor = xades;
            xades.XAdESVersion = 3;
            xades.Included = 2;
            if (config.UseTsa)
            {
                SBHTTPTSPClient.TElHTTPTSPClient tspClient = new SBHTTPTSPClient.TElHTTPTSPClient();
                SBHTTPSClient.TElHTTPSClient httpClient = new SBHTTPSClient.TElHTTPSClient();
                // Proxy settings apply only when UseProxy is on and config.Proxy is not null. The
                // host comes from ProxyServer and the port from Proxy.Address.
                if (config.UseProxy && config.Proxy != null)
                {
                    httpClient.UseHTTPProxy = true;
                    httpClient.HTTPProxyHost = config.ProxyServer;
                    httpClient.HTTPProxyPort = config.Proxy.Address.Port;
                    httpClient.HTTPProxyUsername = config.ProxyUser;
                    httpClient.HTTPProxyPassword = config.ProxyPassword;
                }
                tspClient.HTTPClient = httpClient;
                tspClient.URL = config.TsaUrl;
                tspClient.HashAlgorithm = 28929;
                xades.TSPClient = tspClient;
                xades.IgnoreTimestampFailure = false;
            }
            xades.SigningTime = DateTime.Now;
            // The steps run in this order: the XAdES properties are generated, then the reference
            // digests are computed, then the signature is made and saved under the document root.
            xades.Generate();
            signer.UpdateReferencesDigest();
            signer.Sign();
            TElXMLDOMNode root = document.DocumentElement;
            signer.Save(ref root);

            MemoryStream signedStream = new MemoryStream();
            document.SaveToStream(signedStream);
            XmlDocument signed = new XmlDocument();
            signed.PreserveWhitespace = true;
            signed.Load(new MemoryStream(signedStream.ToArray()));
            // DocumentData is filled only after signing, through System.Xml with
            // PreserveWhitespace so the signed text keeps its form. The signature therefore
            // matches the document only once the Base64 zip is emptied again.
            signed.DocumentElement["DocumentData"].InnerText = Convert.ToBase64String(zip);
            signed.Save(output);
        }

        internal static Button AddButton(Form form, string text, int left, int top, EventHandler click)
        {
            Button button = new Button();
            button.Location = new Point(left, top);
            button.Size = new Size(90, 25);
            button.Text = text;
            if (click != null)
                button.Click += click;
            form.Controls.Add(button);
            return button;
        }

        internal static void AddLabel(Form form, string text, int top)
        {
            Label label = new Label();
            label.Location = new Point(12, top);
            label.Size = new Size(440, 18);
            label.Text = text;
            form.Controls.Add(label);
        }

        /// <summary>Puts OK and Cancel under the controls placed so far.</summary>
        protected void AddOkCancel(string okText)
        {
            btnOK = AddButton(this, okText, 266, bottom, new EventHandler(btnOK_Click));
            btnCancel = AddButton(this, "Hủy", 362, bottom, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = btnCancel;
            // The client height leaves 37 pixels below bottom: 25 for the buttons and 12 of
            // margin.
            this.ClientSize = new Size(464, bottom + 37);
        }

        /// <summary>
        /// Lays out the file list, certificate box and output box and sets bottom to 240. Only an
        /// exact frmSign adds its buttons here, because subclasses place more controls first and
        /// then call AddOkCancel themselves.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddLabel(this, "Tệp cần ký:", 12);
            lstFiles = new ListBox();
            lstFiles.Location = new Point(12, 32);
            lstFiles.Size = new Size(344, 95);
            this.Controls.Add(lstFiles);
            AddButton(this, "Thêm tệp...", 362, 32, new EventHandler(btnAdd_Click));
            AddButton(this, "Bỏ tệp", 362, 62, new EventHandler(btnRemove_Click));
            AddLabel(this, "Chứng thư số ký:", 136);
            cboCerts = new ComboBox();
            cboCerts.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCerts.Location = new Point(12, 156);
            cboCerts.Size = new Size(440, 21);
            this.Controls.Add(cboCerts);
            AddLabel(this, "Lưu tệp kết quả:", 186);
            txtOutput = new TextBox();
            txtOutput.Location = new Point(12, 206);
            txtOutput.Size = new Size(440, 20);
            this.Controls.Add(txtOutput);
            bottom = 240;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ký số";
            if (GetType() == typeof(frmSign))
                AddOkCancel("Ký số");
            this.ResumeLayout(false);
        }
    }
}
