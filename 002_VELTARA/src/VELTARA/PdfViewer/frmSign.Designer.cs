namespace VELTARA.PdfViewer
{
    partial class frmSign
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSign));
            this.gbCert = new System.Windows.Forms.GroupBox();
            this.gbCertDetails = new System.Windows.Forms.GroupBox();
            this.lbLabelChooseCertEmpty = new System.Windows.Forms.Label();
            this.lbCertValidityStatus = new System.Windows.Forms.Label();
            this.lbCertPeriod = new System.Windows.Forms.Label();
            this.lbCertIssuer = new System.Windows.Forms.Label();
            this.lbCertInfo = new System.Windows.Forms.Label();
            this.lbCertValidityResult = new System.Windows.Forms.LinkLabel();
            this.picShowCertInfo = new System.Windows.Forms.PictureBox();
            this.drpCerts = new System.Windows.Forms.ComboBox();
            this.gbSignerProfile = new System.Windows.Forms.GroupBox();
            this.drpSignerProfiles = new System.Windows.Forms.ComboBox();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.picPreview = new System.Windows.Forms.PictureBox();
            this.lbProfilePreview = new System.Windows.Forms.Label();
            this.btnSign = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.picSignResult = new System.Windows.Forms.PictureBox();
            this.lbSignResult = new System.Windows.Forms.Label();
            this.gbSaveFile = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this._tipWarnCertInfos = new System.Windows.Forms.ToolTip(this.components);
            this.gbCert.SuspendLayout();
            this.gbCertDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picShowCertInfo)).BeginInit();
            this.gbSignerProfile.SuspendLayout();
            this.pnlPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSignResult)).BeginInit();
            this.gbSaveFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCert
            // 
            this.gbCert.Controls.Add(this.gbCertDetails);
            this.gbCert.Controls.Add(this.picShowCertInfo);
            this.gbCert.Controls.Add(this.drpCerts);
            this.gbCert.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbCert.Location = new System.Drawing.Point(12, 12);
            this.gbCert.Name = "gbCert";
            this.gbCert.Size = new System.Drawing.Size(413, 173);
            this.gbCert.TabIndex = 0;
            this.gbCert.TabStop = false;
            this.gbCert.Text = "";
            // 
            // gbCertDetails
            // 
            this.gbCertDetails.Controls.Add(this.lbLabelChooseCertEmpty);
            this.gbCertDetails.Controls.Add(this.lbCertValidityStatus);
            this.gbCertDetails.Controls.Add(this.lbCertPeriod);
            this.gbCertDetails.Controls.Add(this.lbCertIssuer);
            this.gbCertDetails.Controls.Add(this.lbCertInfo);
            this.gbCertDetails.Controls.Add(this.lbCertValidityResult);
            this.gbCertDetails.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbCertDetails.Location = new System.Drawing.Point(17, 60);
            this.gbCertDetails.Name = "gbCertDetails";
            this.gbCertDetails.Size = new System.Drawing.Size(377, 105);
            this.gbCertDetails.TabIndex = 3;
            this.gbCertDetails.TabStop = false;
            this.gbCertDetails.Text = "";
            // 
            // lbLabelChooseCertEmpty
            // 
            this.lbLabelChooseCertEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbLabelChooseCertEmpty.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbLabelChooseCertEmpty.Location = new System.Drawing.Point(3, 16);
            this.lbLabelChooseCertEmpty.Name = "lbLabelChooseCertEmpty";
            this.lbLabelChooseCertEmpty.Size = new System.Drawing.Size(371, 86);
            this.lbLabelChooseCertEmpty.TabIndex = 2;
            this.lbLabelChooseCertEmpty.Text = "";
            this.lbLabelChooseCertEmpty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbCertValidityStatus
            // 
            this.lbCertValidityStatus.AutoEllipsis = true;
            this.lbCertValidityStatus.Location = new System.Drawing.Point(12, 74);
            this.lbCertValidityStatus.Name = "lbCertValidityStatus";
            this.lbCertValidityStatus.Size = new System.Drawing.Size(356, 13);
            this.lbCertValidityStatus.TabIndex = 1;
            this.lbCertValidityStatus.Text = "";
            // 
            // lbCertPeriod
            // 
            this.lbCertPeriod.AutoSize = true;
            this.lbCertPeriod.Location = new System.Drawing.Point(12, 55);
            this.lbCertPeriod.Name = "lbCertPeriod";
            this.lbCertPeriod.Size = new System.Drawing.Size(156, 13);
            this.lbCertPeriod.TabIndex = 1;
            this.lbCertPeriod.Text = "";
            // 
            // lbCertIssuer
            // 
            this.lbCertIssuer.AutoEllipsis = true;
            this.lbCertIssuer.Location = new System.Drawing.Point(13, 35);
            this.lbCertIssuer.Name = "lbCertIssuer";
            this.lbCertIssuer.Size = new System.Drawing.Size(355, 13);
            this.lbCertIssuer.TabIndex = 1;
            this.lbCertIssuer.Text = "";
            // 
            // lbCertInfo
            // 
            this.lbCertInfo.AutoEllipsis = true;
            this.lbCertInfo.Location = new System.Drawing.Point(13, 16);
            this.lbCertInfo.Name = "lbCertInfo";
            this.lbCertInfo.Size = new System.Drawing.Size(304, 15);
            this.lbCertInfo.TabIndex = 1;
            this.lbCertInfo.Text = "";
            // 
            // lbCertValidityResult
            // 
            this.lbCertValidityResult.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbCertValidityResult.AutoSize = true;
            this.lbCertValidityResult.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCertValidityResult.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbCertValidityResult.Location = new System.Drawing.Point(323, 16);
            this.lbCertValidityResult.Name = "lbCertValidityResult";
            this.lbCertValidityResult.Size = new System.Drawing.Size(48, 13);
            this.lbCertValidityResult.TabIndex = 0;
            this.lbCertValidityResult.TabStop = true;
            this.lbCertValidityResult.Text = "";
            this.lbCertValidityResult.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbCertValidityResult_LinkClicked);
            // 
            // picShowCertInfo
            // 
            this.picShowCertInfo.Image = global::VELTARA.PdfViewer.Properties.Resources.alert2;
            this.picShowCertInfo.Location = new System.Drawing.Point(364, 29);
            this.picShowCertInfo.Name = "picShowCertInfo";
            this.picShowCertInfo.Size = new System.Drawing.Size(24, 24);
            this.picShowCertInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picShowCertInfo.TabIndex = 2;
            this.picShowCertInfo.TabStop = false;
            this._tipWarnCertInfos.SetToolTip(this.picShowCertInfo, "");
            // 
            // drpCerts
            // 
            this.drpCerts.BackColor = System.Drawing.SystemColors.Control;
            this.drpCerts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpCerts.FormattingEnabled = true;
            this.drpCerts.Location = new System.Drawing.Point(17, 29);
            this.drpCerts.Name = "drpCerts";
            this.drpCerts.Size = new System.Drawing.Size(338, 24);
            this.drpCerts.TabIndex = 0;
            this.drpCerts.DropDown += new System.EventHandler(this.drpCerts_DropDown);
            this.drpCerts.SelectedIndexChanged += new System.EventHandler(this.drpCerts_SelectedIndexChanged);
            this.drpCerts.TextChanged += new System.EventHandler(this.drpCerts_TextChanged);
            // 
            // gbSignerProfile
            // 
            this.gbSignerProfile.Controls.Add(this.drpSignerProfiles);
            this.gbSignerProfile.Controls.Add(this.pnlPreview);
            this.gbSignerProfile.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbSignerProfile.Location = new System.Drawing.Point(12, 191);
            this.gbSignerProfile.Name = "gbSignerProfile";
            this.gbSignerProfile.Size = new System.Drawing.Size(413, 151);
            this.gbSignerProfile.TabIndex = 4;
            this.gbSignerProfile.TabStop = false;
            this.gbSignerProfile.Text = "";
            // 
            // drpSignerProfiles
            // 
            this.drpSignerProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpSignerProfiles.FormattingEnabled = true;
            this.drpSignerProfiles.Location = new System.Drawing.Point(190, 15);
            this.drpSignerProfiles.Name = "drpSignerProfiles";
            this.drpSignerProfiles.Size = new System.Drawing.Size(204, 21);
            this.drpSignerProfiles.TabIndex = 5;
            this.drpSignerProfiles.SelectedIndexChanged += new System.EventHandler(this.drpSignerProfiles_SelectedIndexChanged);
            // 
            // pnlPreview
            // 
            this.pnlPreview.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPreview.Controls.Add(this.picPreview);
            this.pnlPreview.Controls.Add(this.lbProfilePreview);
            this.pnlPreview.Location = new System.Drawing.Point(17, 43);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(377, 102);
            this.pnlPreview.TabIndex = 4;
            // 
            // picPreview
            // 
            this.picPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPreview.Image = global::VELTARA.PdfViewer.Properties.Resources.veltara;
            this.picPreview.Location = new System.Drawing.Point(0, 0);
            this.picPreview.Name = "picPreview";
            this.picPreview.Size = new System.Drawing.Size(179, 100);
            this.picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPreview.TabIndex = 2;
            this.picPreview.TabStop = false;
            // 
            // lbProfilePreview
            // 
            this.lbProfilePreview.Font = new System.Drawing.Font(Constants.PreviewFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbProfilePreview.Location = new System.Drawing.Point(181, 0);
            this.lbProfilePreview.Name = "lbProfilePreview";
            this.lbProfilePreview.Size = new System.Drawing.Size(191, 100);
            this.lbProfilePreview.TabIndex = 3;
            this.lbProfilePreview.Text = "";
            this.lbProfilePreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSign
            // 
            this.btnSign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSign.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSign.Image = global::VELTARA.PdfViewer.Properties.Resources.xSign32;
            this.btnSign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSign.Location = new System.Drawing.Point(239, 412);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(90, 33);
            this.btnSign.TabIndex = 1;
            this.btnSign.Text = "";
            this.btnSign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.btnSignPdf_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Image = global::VELTARA.PdfViewer.Properties.Resources.cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(346, 412);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 33);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 449);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(428, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(54, 17);
            this.toolStripStatusLabel1.Text = Constants.MessageDefaultReady;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picSignResult
            // 
            this.picSignResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picSignResult.Image = global::VELTARA.PdfViewer.Properties.Resources.loading2;
            this.picSignResult.Location = new System.Drawing.Point(12, 412);
            this.picSignResult.Name = "picSignResult";
            this.picSignResult.Size = new System.Drawing.Size(24, 24);
            this.picSignResult.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSignResult.TabIndex = 3;
            this.picSignResult.TabStop = false;
            this.picSignResult.Visible = false;
            // 
            // lbSignResult
            // 
            this.lbSignResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbSignResult.Font = new System.Drawing.Font(Constants.PreviewFontName, 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSignResult.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lbSignResult.Location = new System.Drawing.Point(42, 414);
            this.lbSignResult.Name = "lbSignResult";
            this.lbSignResult.Size = new System.Drawing.Size(185, 35);
            this.lbSignResult.TabIndex = 1;
            this.lbSignResult.Text = Constants.MessageWorkProcess;
            this.lbSignResult.Visible = false;
            // 
            // gbSaveFile
            // 
            this.gbSaveFile.Controls.Add(this.btnBrowse);
            this.gbSaveFile.Controls.Add(this.txtFileName);
            this.gbSaveFile.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbSaveFile.Location = new System.Drawing.Point(12, 348);
            this.gbSaveFile.Name = "gbSaveFile";
            this.gbSaveFile.Size = new System.Drawing.Size(413, 52);
            this.gbSaveFile.TabIndex = 4;
            this.gbSaveFile.TabStop = false;
            this.gbSaveFile.Text = "";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(334, 20);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(60, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(17, 21);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(311, 22);
            this.txtFileName.TabIndex = 0;
            // 
            // _tipWarnCertInfos
            // 
            this._tipWarnCertInfos.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this._tipWarnCertInfos.ToolTipTitle = "";
            // 
            // frmSign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(428, 471);
            this.Controls.Add(this.gbSignerProfile);
            this.Controls.Add(this.gbSaveFile);
            this.Controls.Add(this.picSignResult);
            this.Controls.Add(this.lbSignResult);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSign);
            this.Controls.Add(this.gbCert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(444, 510);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(444, 503);
            this.Name = "frmSign";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSign_FormClosing);
            this.Shown += new System.EventHandler(this.frmSign_Shown);
            this.gbCert.ResumeLayout(false);
            this.gbCertDetails.ResumeLayout(false);
            this.gbCertDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picShowCertInfo)).EndInit();
            this.gbSignerProfile.ResumeLayout(false);
            this.pnlPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSignResult)).EndInit();
            this.gbSaveFile.ResumeLayout(false);
            this.gbSaveFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox gbCert;
        private System.Windows.Forms.ComboBox drpCerts;
        private System.Windows.Forms.Button btnSign;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.PictureBox picShowCertInfo;
        private System.Windows.Forms.PictureBox picSignResult;
        private System.Windows.Forms.Label lbSignResult;
        private System.Windows.Forms.PictureBox picPreview;
        private System.Windows.Forms.GroupBox gbSaveFile;
        private System.Windows.Forms.GroupBox gbCertDetails;
        private System.Windows.Forms.Label lbCertValidityStatus;
        private System.Windows.Forms.Label lbCertPeriod;
        private System.Windows.Forms.Label lbCertIssuer;
        private System.Windows.Forms.Label lbCertInfo;
        private System.Windows.Forms.LinkLabel lbCertValidityResult;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.GroupBox gbSignerProfile;
        private System.Windows.Forms.Label lbProfilePreview;
        private System.Windows.Forms.ToolTip _tipWarnCertInfos;
        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.ComboBox drpSignerProfiles;
        private System.Windows.Forms.Label lbLabelChooseCertEmpty;
    }
}
