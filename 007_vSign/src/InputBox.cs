/*
 * A modal password dialog: RequestPassword sets its caption and prompt and shows it, and only an
 * OK result hands out the masked text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace vSign
{
    /// <summary>
    /// Asks for a password. OK closes with DialogResult.OK and leaves the text in Password.
    /// </summary>
    public class InputBox : XtraForm
    {
        private Label lblPrompt;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public InputBox()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        /// <summary>
        /// Shows the prompt; true with the typed password when the user confirms.
        /// </summary>
        public static bool RequestPassword(string caption, string prompt, out string password)
        {
            using (InputBox box = new InputBox())
            {
                box.Text = caption;
                box.lblPrompt.Text = prompt;
                bool ok = box.ShowDialog() == DialogResult.OK;
                // Cancel, Escape or closing the window gives null, so callers must check the
                // returned bool before using the password.
                password = ok ? box.Password : null;
                return ok;
            }
        }

        /// <summary>
        /// The buttons' DialogResult values close the modal form without click handlers; Enter and
        /// Escape map to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblPrompt.Location = new Point(12, 12);
            this.lblPrompt.Size = new Size(300, 20);
            this.lblPrompt.Text = "Mật khẩu:";
            this.txtPassword.Location = new Point(12, 36);
            this.txtPassword.Size = new Size(300, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            this.btnOK.Location = new Point(156, 66);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "Đồng ý";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.Location = new Point(237, 66);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Hủy";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 103);
            this.Controls.AddRange(new Control[] { this.lblPrompt, this.txtPassword, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhập mật khẩu";
            this.ResumeLayout(false);
        }
    }
}
