/*
 * Builds a fixed-size dialog in code, with Enter bound to the OK button and Escape to Cancel,
 * which closes it without touching the shared name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CertificateManage
{
    /// <summary>
    /// Asks for a group name. OK closes with DialogResult.OK and leaves the name in
    /// clsStatic.tennhom1.
    /// </summary>
    public class Form1 : XtraForm
    {
        private TextBox txtName;

        public Form1()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A blank name keeps the dialog open with no result.
            if (txtName.Text.Trim() == "")
                return;
            clsStatic.tennhom1 = txtName.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Label lblName = new Label();
            lblName.Location = new Point(12, 12);
            lblName.Size = new Size(300, 20);
            lblName.Text = "Tên nhóm:";
            txtName = new TextBox();
            txtName.Location = new Point(12, 36);
            txtName.Size = new Size(300, 20);
            Button btnOK = new Button();
            btnOK.Location = new Point(156, 66);
            btnOK.Size = new Size(75, 25);
            btnOK.Text = "Đồng ý";
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Location = new Point(237, 66);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Text = "Hủy";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { lblName, txtName, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(324, 103);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm chứng thư số";
        }
    }
}
