/*
 * Shows one revision file in a docked RevisionViewer, with the window titled by the revision name.
 * The file at that path is deleted when the window closes, so it lasts only as long as the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace VELTARA.PdfViewer
{
    public class frmRevisionViewer : System.Windows.Forms.Form
    {
        public frmRevisionViewer(string path, string revisionName)
        {
            InitializeComponent();
            revisionViewer1.AbsolutePath = path;
            this.Text = revisionName;
        }

        /// <summary>
        /// Loads the revision once the form is visible; switching TopMost on and then off raises
        /// the window to the front without leaving it pinned above others.
        /// </summary>
        private void frmRevisionViewer_Shown(object sender, EventArgs e)
        {
            revisionViewer1.RevisionShow();
            this.TopMost = true;
            this.TopMost = false;
        }

        /// <summary>
        /// A failed delete is reported in a message box but does not cancel the close.
        /// </summary>
        private void frmRevisionViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (System.IO.File.Exists(revisionViewer1.AbsolutePath))
                {
                    System.IO.File.Delete(revisionViewer1.AbsolutePath);
                }
            }
            catch (Exception exc)
            {
                DialogResult confirmResult = MessageBox.Show(exc.Message);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRevisionViewer));
            this.revisionViewer1 = new VELTARA.PdfViewer.RevisionViewer();
            this.SuspendLayout();
            // 
            // revisionViewer1
            // 
            this.revisionViewer1.AbsolutePath = null;
            this.revisionViewer1.BackColor = System.Drawing.SystemColors.Control;
            this.revisionViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.revisionViewer1.Location = new System.Drawing.Point(0, 0);
            this.revisionViewer1.Name = "revisionViewer1";
            this.revisionViewer1.Size = new System.Drawing.Size(934, 662);
            this.revisionViewer1.TabIndex = 0;
            // 
            // frmRevisionViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(934, 662);
            this.Controls.Add(this.revisionViewer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRevisionViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Xem phiên bản";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRevisionViewer_FormClosing);
            this.Shown += new System.EventHandler(this.frmRevisionViewer_Shown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;

        private RevisionViewer revisionViewer1;
    }
}
