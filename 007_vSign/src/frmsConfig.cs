/*
 * Loads every setting from a VELTARAConfig opened on SOFTWARE\vSign into check boxes and text
 * boxes. On Save it copies them back and runs the three KiemtraCauHinh checks. It then either
 * shows one warning that lists every problem or calls SaveAll and closes with OK. Cancel closes
 * through its DialogResult without calling SaveAll.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace vSign
{
    /// <summary>
    /// Settings dialog: timestamp server, CRL address and proxy, kept by VELTARAConfig in the
    /// registry. Saving checks each setting that is turned on and reports what is missing or
    /// unreachable instead of saving.
    /// </summary>
    public class frmsConfig : XtraForm
    {
        /// <summary>
        /// One instance serves both loading and saving, so the setters in btnSave_Click change the
        /// same object that SaveAll later stores.
        /// </summary>
        private VELTARAConfig config;
        private CheckBox chkUseTsa, chkUseCrl, chkUseProxy;
        private TextBox txtTsaUrl, txtCrlUrl, txtProxyServer, txtProxyPort, txtProxyUser, txtProxyPassword;
        private Button btnSave, btnCancel;

        public frmsConfig()
        {
            InitializeComponent();
            config = new VELTARAConfig("SOFTWARE\\vSign");
            chkUseTsa.Checked = config.UseTsa;
            txtTsaUrl.Text = config.TsaUrl;
            chkUseCrl.Checked = config.UseCrl;
            txtCrlUrl.Text = config.CrlUrl;
            chkUseProxy.Checked = config.UseProxy;
            txtProxyServer.Text = config.ProxyServer;
            txtProxyPort.Text = config.ProxyPort;
            txtProxyUser.Text = config.ProxyUser;
            txtProxyPassword.Text = config.ProxyPassword;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            config.UseTsa = chkUseTsa.Checked;
            // URLs, server and port are trimmed, while the user name and password are kept exactly
            // as typed, spaces included.
            config.TsaUrl = txtTsaUrl.Text.Trim();
            config.UseCrl = chkUseCrl.Checked;
            config.CrlUrl = txtCrlUrl.Text.Trim();
            config.UseProxy = chkUseProxy.Checked;
            config.ProxyServer = txtProxyServer.Text.Trim();
            config.ProxyPort = txtProxyPort.Text.Trim();
            config.ProxyUser = txtProxyUser.Text;
            config.ProxyPassword = txtProxyPassword.Text;

            StringBuilder errors = new StringBuilder();
            // All three checks run, so one message can list several problems, one line each; codes
            // other than 1 and 2 add nothing.
            AddError(errors, config.KiemtraCauHinhTsa(), "máy chủ cấp dấu thời gian");
            AddError(errors, config.KiemtraCauHinhCrl(), "địa chỉ danh sách hủy bỏ");
            AddError(errors, config.KiemtraCauHinhProxy(), "máy chủ proxy");
            if (errors.Length > 0)
            {
                MessageBox.Show(errors.ToString(), "vSign - F", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            config.SaveAll();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>Code 1: the setting is on but empty; code 2: it can't be reached.</summary>
        private static void AddError(StringBuilder errors, int code, string name)
        {
            if (code == 1)
                errors.AppendLine("Chưa nhập " + name + ".");
            else if (code == 2)
                errors.AppendLine("Không kết nối được " + name + ".");
        }

        /// <summary>
        /// Places a caption at x 32 and its text box at x 165, indented under the check boxes at x
        /// 12; the label sits 3 pixels lower to line up with the box text.
        /// </summary>
        private TextBox AddField(string caption, int top, bool password)
        {
            Label label = new Label();
            label.Location = new Point(32, top + 3);
            label.Size = new Size(130, 20);
            label.Text = caption;
            TextBox box = new TextBox();
            box.Location = new Point(165, top);
            box.Size = new Size(280, 20);
            box.UseSystemPasswordChar = password;
            this.Controls.Add(label);
            this.Controls.Add(box);
            return box;
        }

        private CheckBox AddCheck(string caption, int top)
        {
            CheckBox check = new CheckBox();
            check.Location = new Point(12, top);
            check.Size = new Size(400, 22);
            check.Text = caption;
            this.Controls.Add(check);
            return check;
        }

        /// <summary>
        /// Rows are 26 pixels apart within a group and 34 between groups; for example, the TSA
        /// check is at 12 and its field at 38, then the CRL check is at 72. AcceptButton makes
        /// Enter run the save checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.chkUseTsa = AddCheck("Sử dụng dấu thời gian", 12);
            this.txtTsaUrl = AddField("Địa chỉ máy chủ:", 38, false);
            this.chkUseCrl = AddCheck("Kiểm tra danh sách hủy bỏ (CRL)", 72);
            this.txtCrlUrl = AddField("Địa chỉ CRL:", 98, false);
            this.chkUseProxy = AddCheck("Sử dụng proxy", 132);
            this.txtProxyServer = AddField("Máy chủ:", 158, false);
            this.txtProxyPort = AddField("Cổng:", 184, false);
            this.txtProxyUser = AddField("Tên đăng nhập:", 210, false);
            this.txtProxyPassword = AddField("Mật khẩu:", 236, true);
            this.btnSave = new Button();
            this.btnSave.Location = new Point(289, 272);
            this.btnSave.Size = new Size(75, 25);
            this.btnSave.Text = "Lưu";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel = new Button();
            this.btnCancel.Location = new Point(370, 272);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Hủy";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(460, 310);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cấu hình";
            this.ResumeLayout(false);
        }
    }
}
