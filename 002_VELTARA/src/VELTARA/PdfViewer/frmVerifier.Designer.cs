using App.ErrorLogging;

namespace VELTARA.PdfViewer
{
    partial class frmVerifier
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVerifier));
            this.groupBoxSignature = new System.Windows.Forms.GroupBox();
            this.linkLabelSubject = new System.Windows.Forms.LinkLabel();
            this.pictureBoxValid = new System.Windows.Forms.PictureBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.labelValidTime = new System.Windows.Forms.Label();
            this.labelValid = new System.Windows.Forms.Label();
            this.groupBoxChecks = new System.Windows.Forms.GroupBox();
            this.pictureBoxOCSP = new System.Windows.Forms.PictureBox();
            this.pictureBoxCRLList = new System.Windows.Forms.PictureBox();
            this.pictureBoxCAServletMsg = new System.Windows.Forms.PictureBox();
            this.labelSigningTime = new System.Windows.Forms.Label();
            this.labelOCSP = new System.Windows.Forms.Label();
            this.labelCRLList = new System.Windows.Forms.Label();
            this.labelCAServletMsg = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxKyNoiBo = new System.Windows.Forms.GroupBox();
            this.linkLabelSubject2 = new System.Windows.Forms.LinkLabel();
            this.labelIssuer = new System.Windows.Forms.Label();
            this.labelValidToTime = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.groupBoxSignature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValid)).BeginInit();
            this.groupBoxChecks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOCSP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCRLList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCAServletMsg)).BeginInit();
            this.groupBoxKyNoiBo.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSignature
            // 
            this.groupBoxSignature.Controls.Add(this.linkLabelSubject);
            this.groupBoxSignature.Controls.Add(this.pictureBoxValid);
            this.groupBoxSignature.Controls.Add(this.labelSubject);
            this.groupBoxSignature.Controls.Add(this.labelValidTime);
            this.groupBoxSignature.Controls.Add(this.labelValid);
            this.groupBoxSignature.Location = new System.Drawing.Point(16, 15);
            this.groupBoxSignature.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxSignature.Name = EmbeddedResources.ReadPackedString(2686);
            this.groupBoxSignature.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxSignature.Size = new System.Drawing.Size(507, 128);
            this.groupBoxSignature.TabIndex = 0;
            this.groupBoxSignature.TabStop = false;
            this.groupBoxSignature.Text = EmbeddedResources.ReadPackedString(2705);
            // 
            // linkLabelSubject
            // 
            this.linkLabelSubject.ActiveLinkColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.linkLabelSubject.AutoEllipsis = true;
            this.linkLabelSubject.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelSubject.LinkColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.linkLabelSubject.Location = new System.Drawing.Point(197, 95);
            this.linkLabelSubject.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLabelSubject.Name = EmbeddedResources.ReadPackedString(2779);
            this.linkLabelSubject.Size = new System.Drawing.Size(305, 16);
            this.linkLabelSubject.TabIndex = 1;
            this.linkLabelSubject.TabStop = true;
            this.linkLabelSubject.Text = EmbeddedResources.ReadPackedString(2808);
            this.linkLabelSubject.VisitedLinkColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.linkLabelSubject.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSubject_LinkClicked);
            // 
            // pictureBoxValid
            // 
            this.pictureBoxValid.Image = VELTARA.PdfViewer.Properties.Resources.loading2;
            this.pictureBoxValid.Location = new System.Drawing.Point(17, 23);
            this.pictureBoxValid.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureBoxValid.Name = EmbeddedResources.ReadPackedString(2841);
            this.pictureBoxValid.Size = new System.Drawing.Size(60, 55);
            this.pictureBoxValid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxValid.TabIndex = 1;
            this.pictureBoxValid.TabStop = false;
            // 
            // labelSubject
            // 
            this.labelSubject.AutoSize = true;
            this.labelSubject.Location = new System.Drawing.Point(100, 95);
            this.labelSubject.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSubject.Name = EmbeddedResources.ReadPackedString(2866);
            this.labelSubject.Size = new System.Drawing.Size(86, 17);
            this.labelSubject.TabIndex = 0;
            this.labelSubject.Text = EmbeddedResources.ReadPackedString(2883);
            // 
            // labelValidTime
            // 
            this.labelValidTime.AutoSize = true;
            this.labelValidTime.Location = new System.Drawing.Point(100, 62);
            this.labelValidTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelValidTime.Name = EmbeddedResources.ReadPackedString(2908);
            this.labelValidTime.Size = new System.Drawing.Size(198, 17);
            this.labelValidTime.TabIndex = 0;
            this.labelValidTime.Text = EmbeddedResources.ReadPackedString(2935);
            // 
            // labelValid
            // 
            this.labelValid.Location = new System.Drawing.Point(100, 23);
            this.labelValid.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelValid.Name = EmbeddedResources.ReadPackedString(2996);
            this.labelValid.Size = new System.Drawing.Size(398, 34);
            this.labelValid.TabIndex = 0;
            this.labelValid.Text = EmbeddedResources.ReadPackedString(3029);
            // 
            // groupBoxChecks
            // 
            this.groupBoxChecks.Controls.Add(this.pictureBoxOCSP);
            this.groupBoxChecks.Controls.Add(this.pictureBoxCRLList);
            this.groupBoxChecks.Controls.Add(this.pictureBoxCAServletMsg);
            this.groupBoxChecks.Controls.Add(this.labelSigningTime);
            this.groupBoxChecks.Controls.Add(this.labelOCSP);
            this.groupBoxChecks.Controls.Add(this.labelCRLList);
            this.groupBoxChecks.Controls.Add(this.labelCAServletMsg);
            this.groupBoxChecks.Location = new System.Drawing.Point(16, 150);
            this.groupBoxChecks.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxChecks.Name = EmbeddedResources.ReadPackedString(3076);
            this.groupBoxChecks.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxChecks.Size = new System.Drawing.Size(507, 176);
            this.groupBoxChecks.TabIndex = 1;
            this.groupBoxChecks.TabStop = false;
            this.groupBoxChecks.Text = EmbeddedResources.ReadPackedString(3095);
            // 
            // pictureBoxOCSP
            // 
            this.pictureBoxOCSP.Image = VELTARA.PdfViewer.Properties.Resources.ok16;
            this.pictureBoxOCSP.Location = new System.Drawing.Point(17, 106);
            this.pictureBoxOCSP.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureBoxOCSP.Name = EmbeddedResources.ReadPackedString(3130);
            this.pictureBoxOCSP.Size = new System.Drawing.Size(32, 28);
            this.pictureBoxOCSP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxOCSP.TabIndex = 1;
            this.pictureBoxOCSP.TabStop = false;
            this.pictureBoxOCSP.Visible = false;
            // 
            // pictureBoxCRLList
            // 
            this.pictureBoxCRLList.Image = VELTARA.PdfViewer.Properties.Resources.ok16;
            this.pictureBoxCRLList.Location = new System.Drawing.Point(17, 66);
            this.pictureBoxCRLList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureBoxCRLList.Name = EmbeddedResources.ReadPackedString(3163);
            this.pictureBoxCRLList.Size = new System.Drawing.Size(32, 28);
            this.pictureBoxCRLList.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxCRLList.TabIndex = 1;
            this.pictureBoxCRLList.TabStop = false;
            this.pictureBoxCRLList.Visible = false;
            // 
            // pictureBoxCAServletMsg
            // 
            this.pictureBoxCAServletMsg.Image = VELTARA.PdfViewer.Properties.Resources.loading2;
            this.pictureBoxCAServletMsg.Location = new System.Drawing.Point(17, 27);
            this.pictureBoxCAServletMsg.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureBoxCAServletMsg.Name = EmbeddedResources.ReadPackedString(3202);
            this.pictureBoxCAServletMsg.Size = new System.Drawing.Size(32, 28);
            this.pictureBoxCAServletMsg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxCAServletMsg.TabIndex = 1;
            this.pictureBoxCAServletMsg.TabStop = false;
            this.pictureBoxCAServletMsg.Visible = false;
            // 
            // labelSigningTime
            // 
            this.labelSigningTime.AutoSize = true;
            this.labelSigningTime.Location = new System.Drawing.Point(71, 146);
            this.labelSigningTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSigningTime.Name = EmbeddedResources.ReadPackedString(3235);
            this.labelSigningTime.Size = new System.Drawing.Size(234, 17);
            this.labelSigningTime.TabIndex = 0;
            this.labelSigningTime.Text = EmbeddedResources.ReadPackedString(3264);
            // 
            // labelOCSP
            // 
            this.labelOCSP.Location = new System.Drawing.Point(71, 108);
            this.labelOCSP.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelOCSP.Name = EmbeddedResources.ReadPackedString(3337);
            this.labelOCSP.Size = new System.Drawing.Size(428, 34);
            this.labelOCSP.TabIndex = 0;
            this.labelOCSP.Text = EmbeddedResources.ReadPackedString(3358);
            this.labelOCSP.Visible = false;
            // 
            // labelCRLList
            // 
            this.labelCRLList.Location = new System.Drawing.Point(71, 71);
            this.labelCRLList.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCRLList.Name = EmbeddedResources.ReadPackedString(3449);
            this.labelCRLList.Size = new System.Drawing.Size(432, 34);
            this.labelCRLList.TabIndex = 0;
            this.labelCRLList.Text = EmbeddedResources.ReadPackedString(3468);
            this.labelCRLList.Visible = false;
            // 
            // labelCAServletMsg
            // 
            this.labelCAServletMsg.Location = new System.Drawing.Point(71, 32);
            this.labelCAServletMsg.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCAServletMsg.Name = EmbeddedResources.ReadPackedString(3513);
            this.labelCAServletMsg.Size = new System.Drawing.Size(431, 34);
            this.labelCAServletMsg.TabIndex = 0;
            this.labelCAServletMsg.Text = EmbeddedResources.ReadPackedString(3532);
            this.labelCAServletMsg.Visible = false;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(394, 9);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonClose.Name = EmbeddedResources.ReadPackedString(3583);
            this.buttonClose.Size = new System.Drawing.Size(107, 32);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = EmbeddedResources.ReadPackedString(3600);
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxKyNoiBo
            // 
            this.groupBoxKyNoiBo.Controls.Add(this.linkLabelSubject2);
            this.groupBoxKyNoiBo.Controls.Add(this.labelIssuer);
            this.groupBoxKyNoiBo.Controls.Add(this.labelValidToTime);
            this.groupBoxKyNoiBo.Location = new System.Drawing.Point(16, 334);
            this.groupBoxKyNoiBo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxKyNoiBo.Name = EmbeddedResources.ReadPackedString(3609);
            this.groupBoxKyNoiBo.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxKyNoiBo.Size = new System.Drawing.Size(507, 123);
            this.groupBoxKyNoiBo.TabIndex = 3;
            this.groupBoxKyNoiBo.TabStop = false;
            this.groupBoxKyNoiBo.Text = EmbeddedResources.ReadPackedString(3628);
            this.groupBoxKyNoiBo.Visible = false;
            // 
            // linkLabelSubject2
            // 
            this.linkLabelSubject2.ActiveLinkColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.linkLabelSubject2.AutoSize = true;
            this.linkLabelSubject2.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelSubject2.LinkColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.linkLabelSubject2.Location = new System.Drawing.Point(116, 86);
            this.linkLabelSubject2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLabelSubject2.Name = EmbeddedResources.ReadPackedString(3675);
            this.linkLabelSubject2.Size = new System.Drawing.Size(204, 18);
            this.linkLabelSubject2.TabIndex = 1;
            this.linkLabelSubject2.TabStop = true;
            this.linkLabelSubject2.Text = EmbeddedResources.ReadPackedString(3698);
            this.linkLabelSubject2.VisitedLinkColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.linkLabelSubject2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSubject2_LinkClicked);
            // 
            // labelIssuer
            // 
            this.labelIssuer.AutoSize = true;
            this.labelIssuer.Location = new System.Drawing.Point(71, 64);
            this.labelIssuer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIssuer.Name = EmbeddedResources.ReadPackedString(3749);
            this.labelIssuer.Size = new System.Drawing.Size(266, 17);
            this.labelIssuer.TabIndex = 0;
            this.labelIssuer.Text = EmbeddedResources.ReadPackedString(3762);
            // 
            // labelValidToTime
            // 
            this.labelValidToTime.AutoSize = true;
            this.labelValidToTime.Location = new System.Drawing.Point(71, 31);
            this.labelValidToTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelValidToTime.Name = EmbeddedResources.ReadPackedString(3841);
            this.labelValidToTime.Size = new System.Drawing.Size(296, 17);
            this.labelValidToTime.TabIndex = 0;
            this.labelValidToTime.Text = EmbeddedResources.ReadPackedString(3872);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(13, 398);
            this.panelButtons.Margin = new System.Windows.Forms.Padding(4);
            this.panelButtons.Name = EmbeddedResources.ReadPackedString(3959);
            this.panelButtons.Size = new System.Drawing.Size(505, 52);
            this.panelButtons.TabIndex = 4;
            // 
            // frmVerifier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 450);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.groupBoxKyNoiBo);
            this.Controls.Add(this.groupBoxChecks);
            this.Controls.Add(this.groupBoxSignature);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(EmbeddedResources.ReadPackedString(3972))));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(549, 565);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(549, 420);
            this.Name = EmbeddedResources.ReadPackedString(3993);
            this.Padding = new System.Windows.Forms.Padding(13, 12, 13, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = EmbeddedResources.ReadPackedString(4016);
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.frmVerifier_Shown);
            this.groupBoxSignature.ResumeLayout(false);
            this.groupBoxSignature.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValid)).EndInit();
            this.groupBoxChecks.ResumeLayout(false);
            this.groupBoxChecks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOCSP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCRLList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCAServletMsg)).EndInit();
            this.groupBoxKyNoiBo.ResumeLayout(false);
            this.groupBoxKyNoiBo.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxSignature;
        private System.Windows.Forms.Label labelValid;
        private System.Windows.Forms.PictureBox pictureBoxValid;
        private System.Windows.Forms.Label labelValidTime;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.GroupBox groupBoxChecks;
        private System.Windows.Forms.Label labelSigningTime;
        private System.Windows.Forms.Label labelOCSP;
        private System.Windows.Forms.Label labelCRLList;
        private System.Windows.Forms.Label labelCAServletMsg;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.PictureBox pictureBoxOCSP;
        private System.Windows.Forms.PictureBox pictureBoxCRLList;
        private System.Windows.Forms.PictureBox pictureBoxCAServletMsg;
        private System.Windows.Forms.GroupBox groupBoxKyNoiBo;
        private System.Windows.Forms.LinkLabel linkLabelSubject2;
        private System.Windows.Forms.Label labelIssuer;
        private System.Windows.Forms.Label labelValidToTime;
        private System.Windows.Forms.LinkLabel linkLabelSubject;
        private System.Windows.Forms.Panel panelButtons;
    }
}
