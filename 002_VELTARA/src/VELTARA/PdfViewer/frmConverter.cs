/*
 * Converts a Word, Excel or PowerPoint file to PDF from a dialog. The user picks a source path and
 * an output path, and the Ok button starts a BackgroundWorker. The worker chooses a PdfConverter
 * method by the source file's extension. Failures are not thrown out of the worker but stored in
 * its result. The completion handler then either shows the error and re-enables Ok, or closes the
 * form with DialogResult.OK so the caller can read PdfPath.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;

namespace VELTARA.PdfViewer
{
    public class frmConverter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created and wired in the constructor; btnOk_Click checks IsBusy so only one conversion
        /// runs at a time.
        /// </summary>
        private BackgroundWorker bgWorker;

        public frmConverter()
        {
            InitializeComponent();
            #region BackgroundWorker
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            #endregion
        }
        /// <summary>
        /// Runs off the UI thread and validates the source before converting. The file must exist,
        /// and its extension, lowercased, must be one of the six in the list. So "Report.DOCX"
        /// passes as ".docx", while a name with no extension gives an empty extension and is
        /// rejected.
        /// </summary>
        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string wordFilePath = txtWordFilePath.Text.Trim();
                string pdfFilePath = txtPdfFilePath.Text.Trim();
                if (!File.Exists(wordFilePath)) throw new Exception("File không tồn tại");
                string extension = Path.GetExtension(wordFilePath);
                string extensionList = ".docx .doc .xlsx .xls .pptx .ppt";
                if (string.IsNullOrEmpty(extension) || Array.IndexOf(extensionList.Split(' '), extension.ToLowerInvariant()) < 0)
                {
                    throw new Exception("Định dạng file không hỗ trợ");
                }
                if (extension.Equals(".doc", StringComparison.InvariantCultureIgnoreCase) || extension.Equals(".docx", StringComparison.InvariantCultureIgnoreCase))
                {
                    PdfConverter.Word2PDF(wordFilePath, pdfFilePath);
                }
                else if (extension.Equals(".xls", StringComparison.InvariantCultureIgnoreCase) || extension.Equals(".xlsx", StringComparison.InvariantCultureIgnoreCase))
                {
                    PdfConverter.Excel2PDF(wordFilePath, pdfFilePath);
                }
                else if (extension.Equals(".ppt", StringComparison.InvariantCultureIgnoreCase) || extension.Equals(".pptx", StringComparison.InvariantCultureIgnoreCase))
                {
                    PdfConverter.PowerPoint2PDF(wordFilePath, pdfFilePath);
                }
                // A null result is how the completion handler tells success from failure.
                e.Result = null;
            }
            catch (Exception exc)
            {
                // Storing the exception here instead of letting it escape keeps e.Error empty, so
                // reading e.Result in the completion handler does not throw.
                e.Result = exc;
            }
        }
        void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs back on the UI thread and, for both outcomes, undoes the wait cursor and the
        /// disabled Ok button set in btnOk_Click.
        /// </summary>
        void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            btnOk.Enabled = true;
            if (e.Result != null)
            {
                // If Result holds something other than an Exception, the as-cast gives null and
                // reading Message throws, so the catch shows a generic conversion error instead.
                try
                {
                    DialogResult confirmResult = MessageBox.Show((e.Result as Exception).Message, "Chuyển đổi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch
                {
                    DialogResult confirmResult = MessageBox.Show("Không thể chuyển tệp tin sang định dạng PDF", "Chuyển đổi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Setting DialogResult lets a caller that used ShowDialog see success and then
                // read PdfPath.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Trimmed output path as typed or browsed; it is meaningful after the form closes with
        /// DialogResult.OK.
        /// </summary>
        public string PdfPath
        {
            get { return this.txtPdfFilePath.Text.Trim(); }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnWordFileBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Filter = "Tệp tin Microsoft Word, Microsoft Excel, Microsoft Powerpoint|*.doc;*.docx;*.xlsx;*.xls;*.ppt;*.pptx";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.txtWordFilePath.Text = ofd.FileName;

                // Proposes an output next to the source with the same base name, e.g.
                // C:\docs\plan.xlsx gives C:\docs\plan.pdf; the user can still change it.
                this.txtPdfFilePath.Text = Path.Combine(Path.GetDirectoryName(ofd.FileName), Path.GetFileNameWithoutExtension(ofd.FileName) + ".pdf");

            }
        }

        private void btnPdfFileBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();            
            sfd.Filter = "Tệp tin PDF (*.pdf)|*.pdf";
            if (txtPdfFilePath.Text != "")
            {               
                // Prefills the dialog from the current text; if the text is not a usable path, the
                // exception is ignored and the dialog keeps its defaults.
                try
                {
                    sfd.InitialDirectory = Path.GetDirectoryName(txtPdfFilePath.Text);
                    sfd.FileName = Path.GetFileNameWithoutExtension(txtPdfFilePath.Text);
                }
                catch { }
            }
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.txtPdfFilePath.Text = sfd.FileName;
            }
        }
        
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The UI is locked before the busy check, and the completion handler restores it when
            // the running job ends.
            this.Cursor = Cursors.WaitCursor;
            btnOk.Enabled = false;
            if (bgWorker.IsBusy) return;
            bgWorker.RunWorkerAsync();
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConverter));
            this.txtWordFilePath = new System.Windows.Forms.TextBox();
            this.lbWordFilePath = new System.Windows.Forms.Label();
            this.btnWordFileBrowse = new System.Windows.Forms.Button();
            this.lbPdfFilePath = new System.Windows.Forms.Label();
            this.txtPdfFilePath = new System.Windows.Forms.TextBox();
            this.btnPdfFileBrowse = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pbPdf = new System.Windows.Forms.PictureBox();
            this.pbWord = new System.Windows.Forms.PictureBox();
            this.pbExcel = new System.Windows.Forms.PictureBox();
            this.pbPpt = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPpt)).BeginInit();
            this.SuspendLayout();
            // 
            // txtWordFilePath
            // 
            this.txtWordFilePath.BackColor = System.Drawing.SystemColors.Info;
            this.txtWordFilePath.Location = new System.Drawing.Point(17, 115);
            this.txtWordFilePath.Name = "txtWordFilePath";
            this.txtWordFilePath.Size = new System.Drawing.Size(325, 20);
            this.txtWordFilePath.TabIndex = 0;
            // 
            // lbWordFilePath
            // 
            this.lbWordFilePath.AutoSize = true;
            this.lbWordFilePath.Location = new System.Drawing.Point(19, 98);
            this.lbWordFilePath.Name = "lbWordFilePath";
            this.lbWordFilePath.Size = new System.Drawing.Size(185, 13);
            this.lbWordFilePath.TabIndex = 1;
            this.lbWordFilePath.Text = "Chọn tệp tin Word/Excel/Powerpoint";
            // 
            // btnWordFileBrowse
            // 
            this.btnWordFileBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.btnWordFileBrowse.Location = new System.Drawing.Point(348, 113);
            this.btnWordFileBrowse.Name = "btnWordFileBrowse";
            this.btnWordFileBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnWordFileBrowse.TabIndex = 2;
            this.btnWordFileBrowse.Text = "Chọn...";
            this.btnWordFileBrowse.UseVisualStyleBackColor = false;
            this.btnWordFileBrowse.Click += new System.EventHandler(this.btnWordFileBrowse_Click);
            // 
            // lbPdfFilePath
            // 
            this.lbPdfFilePath.AutoSize = true;
            this.lbPdfFilePath.Location = new System.Drawing.Point(19, 148);
            this.lbPdfFilePath.Name = "lbPdfFilePath";
            this.lbPdfFilePath.Size = new System.Drawing.Size(149, 13);
            this.lbPdfFilePath.TabIndex = 1;
            this.lbPdfFilePath.Text = "Chọn tệp tin kết quả";
            // 
            // txtPdfFilePath
            // 
            this.txtPdfFilePath.BackColor = System.Drawing.SystemColors.Info;
            this.txtPdfFilePath.Location = new System.Drawing.Point(17, 164);
            this.txtPdfFilePath.Name = "txtPdfFilePath";
            this.txtPdfFilePath.Size = new System.Drawing.Size(325, 20);
            this.txtPdfFilePath.TabIndex = 0;
            // 
            // btnPdfFileBrowse
            // 
            this.btnPdfFileBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.btnPdfFileBrowse.Location = new System.Drawing.Point(348, 161);
            this.btnPdfFileBrowse.Name = "btnPdfFileBrowse";
            this.btnPdfFileBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnPdfFileBrowse.TabIndex = 2;
            this.btnPdfFileBrowse.Text = "Chọn...";
            this.btnPdfFileBrowse.UseVisualStyleBackColor = false;
            this.btnPdfFileBrowse.Click += new System.EventHandler(this.btnPdfFileBrowse_Click);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.Location = new System.Drawing.Point(214, 204);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(82, 29);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Thực hiện";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Location = new System.Drawing.Point(343, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 29);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Đóng";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pbPdf
            // 
            this.pbPdf.Image = global::VELTARA.PdfViewer.Properties.Resources.pdf1;
            this.pbPdf.Location = new System.Drawing.Point(358, 12);
            this.pbPdf.Name = "pbPdf";
            this.pbPdf.Size = new System.Drawing.Size(65, 69);
            this.pbPdf.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPdf.TabIndex = 4;
            this.pbPdf.TabStop = false;
            // 
            // pbWord
            // 
            this.pbWord.Image = global::VELTARA.PdfViewer.Properties.Resources.word64;
            this.pbWord.Location = new System.Drawing.Point(17, 12);
            this.pbWord.Name = "pbWord";
            this.pbWord.Size = new System.Drawing.Size(63, 69);
            this.pbWord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbWord.TabIndex = 5;
            this.pbWord.TabStop = false;
            // 
            // pbExcel
            // 
            this.pbExcel.Image = global::VELTARA.PdfViewer.Properties.Resources.excel64;
            this.pbExcel.Location = new System.Drawing.Point(86, 12);
            this.pbExcel.Name = "pbExcel";
            this.pbExcel.Size = new System.Drawing.Size(63, 69);
            this.pbExcel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbExcel.TabIndex = 5;
            this.pbExcel.TabStop = false;
            // 
            // pbPpt
            // 
            this.pbPpt.Image = global::VELTARA.PdfViewer.Properties.Resources.ppt64;
            this.pbPpt.Location = new System.Drawing.Point(155, 12);
            this.pbPpt.Name = "pbPpt";
            this.pbPpt.Size = new System.Drawing.Size(63, 69);
            this.pbPpt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPpt.TabIndex = 5;
            this.pbPpt.TabStop = false;
            // 
            // frmConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(444, 250);
            this.Controls.Add(this.pbPpt);
            this.Controls.Add(this.pbExcel);
            this.Controls.Add(this.pbWord);
            this.Controls.Add(this.pbPdf);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnPdfFileBrowse);
            this.Controls.Add(this.btnWordFileBrowse);
            this.Controls.Add(this.lbPdfFilePath);
            this.Controls.Add(this.lbWordFilePath);
            this.Controls.Add(this.txtPdfFilePath);
            this.Controls.Add(this.txtWordFilePath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmConverter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chuyển đổi";
            ((System.ComponentModel.ISupportInitialize)(this.pbPdf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbExcel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPpt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private TextBox txtWordFilePath;
        private Label lbWordFilePath;
        private Button btnWordFileBrowse;
        private Label lbPdfFilePath;
        private TextBox txtPdfFilePath;
        private Button btnPdfFileBrowse;
        private IContainer components;
        private Button btnOk;
        private Button btnCancel;
        private PictureBox pbPdf;
        private PictureBox pbWord;
        private PictureBox pbExcel;
        private PictureBox pbPpt;
    }
}
