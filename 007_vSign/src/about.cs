/*
 * Builds a fixed-size dialog with one centered label that shows the program name and, on the next
 * line, the running application's product version.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace vSign
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class about : XtraForm
    {
        public about()
        {
            Label lblAbout = new Label();
            lblAbout.Dock = DockStyle.Fill;
            lblAbout.TextAlign = ContentAlignment.MiddleCenter;
            // The version is read from Application.ProductVersion when the form is built, so it
            // follows the executable's assembly attributes instead of a fixed string.
            lblAbout.Text = string.Format("vSign{0}Phiên bản {1}", System.Environment.NewLine, Application.ProductVersion);
            this.Controls.Add(lblAbout);
            this.ClientSize = new Size(300, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Giới thiệu";
        }
    }
}
