/*
 * Shows the outcome of checking one named signature in a file. The constructor stores the file
 * path, the signature name and the checking options. The form's Shown event calls Verify, which
 * builds a SignatureVerifier, hooks its progress and completion events to this form and starts it.
 * Progress notifications light up one of three status rows as each stage begins, then replace that
 * row's icon and text with the stage result. The completion handler fills in the times, the signer
 * certificates and the overall verdict, and resizes the form; certificate details kept in link
 * label tags let the user open the standard certificate dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELTARA.PdfViewer.Properties;
using System.Security.Cryptography.X509Certificates;
using App.ErrorLogging;
using VELTARA.Pki;

namespace VELTARA.PdfViewer
{
    public partial class frmVerifier : Form
    {
        private string srcFile;
        private string signatureName;
        private bool allowedOnlineChecking;
        private string[] additionalCRLs;
        private X509Certificate2[] additionalCerts;

        public frmVerifier(string srcFile, string signatureName, bool allowedOnlineChecking, string[] additionalCRLs)
        {
            InitializeComponent();

            this.srcFile = srcFile;
            this.signatureName = signatureName;
            this.allowedOnlineChecking = allowedOnlineChecking;
            this.additionalCRLs = additionalCRLs;
            // The title puts the signature name in quotes; a null name gives empty quotes, since
            // C# string concatenation treats null as empty.
            this.Text = "Chữ ký số \"" + signatureName + "\"";
        }

        /// <summary>
        /// Verify reads these fields only when the form is shown, so a value set through these
        /// properties after construction takes effect only if it is set before then.
        /// </summary>
        public bool AllowedOnlineChecking { get { return allowedOnlineChecking; } set { allowedOnlineChecking = value; } }
        public string[] AdditionalCRLs { get { return additionalCRLs; } set { additionalCRLs = value; } }
        public X509Certificate2[] AdditionalCerts { get { return additionalCerts; } set { additionalCerts = value; } }

        private void Verify()
        {
            // The wait cursor stays until StartVerification returns or throws; the finally block
            // restores it in both cases.
            this.Cursor = Cursors.WaitCursor;

            try
            {
                SignatureVerifier checker = new SignatureVerifier(srcFile, signatureName);
                checker.OnlineCheckingAllowed = allowedOnlineChecking;
                checker.AdditionalCrls = additionalCRLs;
                // Removing each handler before adding it means the verifier holds at most one
                // subscription of each.
                checker.ProgressChanged -= new ProgressChangedEventHandler(checker_ProgressChanged);
                checker.ProgressChanged += new ProgressChangedEventHandler(checker_ProgressChanged);

                checker.WorkCompleted -= new RunWorkerCompletedEventHandler(checker_EnqueueStatus);
                checker.WorkCompleted += new RunWorkerCompletedEventHandler(checker_EnqueueStatus);

                checker.StartVerification();
            }
            catch (Exception ex)
            {
                // An exception from building or starting the verifier is reported with its
                // message, and the form stays open with its rows unchanged.
                MessageBox.Show("Không thể xác thực chữ ký số: " + ex.Message, "Lỗi xác thực", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void checker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A DocumentEventArgs state marks the start of a stage. Document picks the row (0,
            // Rotate90 or Rotate180), which is shown with the loading image and an in-progress
            // text; any other value is ignored.
            if (e.UserState is DocumentEventArgs)
            {
                DocumentEventArgs p = e.UserState as DocumentEventArgs;

                switch(p.Document)
                {
                    case 0:
                            pictureBoxCAServletMsg.Visible = true;
                            pictureBoxCAServletMsg.Image = Resources.loading2;
                            labelCAServletMsg.Text = "Đang kiểm tra.";
                            labelCAServletMsg.Visible = true;
                        break;
                    case PageRotation.Rotate90:
                            pictureBoxCRLList.Image = Resources.loading2;
                            pictureBoxCRLList.Visible = true;
                            labelCRLList.Text = "Đang xác nhận.";
                            labelCRLList.Visible = true;
                        break;
                    case PageRotation.Rotate180:
                        pictureBoxOCSP.Visible = true;
                        labelOCSP.Visible = true;
                        pictureBoxOCSP.Image = Resources.loading2;
                        labelOCSP.Text = "Đang thực hiện ...";
                        break;
                    default:
                        break;
                }
            }
            else if (e.UserState is PageEventArgs)
            {
                // A PageEventArgs state carries a stage result. Document again picks the row, Page
                // holds the outcome code, where 0 means the stage passed and gets the ok icon, and
                // Message supplies extra text for some outcomes.
                PageEventArgs p = (PageEventArgs)e.UserState;

                if (p.Document == 0)
                {
                    pictureBoxCAServletMsg.Visible = true;
                    if (p.Page == 0)
                    {
                        pictureBoxCAServletMsg.Image = Resources.ok16;
                        labelCAServletMsg.Text = "Thời gian trong chứng thư không được phép thay đổi.";
                    }
                    else if (p.Page == PageOptions.Option11)
                    {
                        pictureBoxCAServletMsg.Image = Resources.okinfo;
                        labelCAServletMsg.Text = "Chữ ký số có sử dụng thời gian được ghi nhận trong chứng thư.";
                    }
                    else if (p.Page == PageOptions.Option13)
                    {
                        // For Option13, Message is appended to the error text, and the form closes
                        // once the box is dismissed.
                        DialogResult result = MessageBox.Show("Không thể tải Cấu hình Phần mềm" + p.Message, "Lỗi tải cấu hình", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                    }
                    else
                    {
                        // Any other code shows Message as it is, with the alert icon.
                        pictureBoxCAServletMsg.Image = Resources.alert2;
                        labelCAServletMsg.Text = p.Message;
                    }
                }
                else if(p.Document == PageRotation.Rotate90)
                {
                    pictureBoxCRLList.Visible = true;

                    // Only the Page values 0, Option6, Option7 and Option9 change this row; any
                    // other value leaves the previous image and text, such as the in-progress
                    // text, in place.
                    if (p.Page == 0)
                    {
                        pictureBoxCRLList.Image = Resources.ok16;
                        labelCRLList.Text = "Chứng thư vẫn còn hiệu lực cho tới hiện tại.";
                    }
                    else if (p.Page == PageOptions.Option6)
                    {
                        pictureBoxCRLList.Image = Resources.alert2;
                        labelCRLList.Text = "Chứng thư bị coi là thu hồi cuối cùng vào "  + p.Message;
                    }
                    else if(p.Page == PageOptions.Option7)
                    {
                        pictureBoxCRLList.Image = Resources.alert2;
                        labelCRLList.Text = "Chứng thư bị thu hồi vào " + p.Message;
                    }
                    else if (p.Page == PageOptions.Option9)
                    {
                        pictureBoxCRLList.Image = Resources.alert2;
                        labelCRLList.Text = "Không có bản tải về của danh sách thu hồi (CRL)";
                    }
                }
                else if (p.Document == PageRotation.Rotate180)
                    {
                        // This branch never sets Visible, so the row appears only if a start
                        // notification for Rotate180 came first.
                        if (p.Page == 0)
                        {
                            pictureBoxOCSP.Image = Resources.ok16;
                            labelOCSP.Text = "Chứng thư vẫn còn hiệu lực cho tới hiện tại.";
                        }
                        else if((p.Page & PageOptions.Option10) != 0)
                        {
                            pictureBoxOCSP.Image = Resources.alert2;
                            labelOCSP.Text = "Có sự chênh lệch giữa OCSP resp each nonce ";
                        }
                        else if ((p.Page & PageOptions.Option5) != 0)
                        {
                            pictureBoxOCSP.Image = Resources.alert2;
                            labelOCSP.Text = "Bad OCSP response "  + p.Message;
                        }
                        else if ((p.Page & PageOptions.Option8) != 0)
                        {
                            pictureBoxOCSP.Image = Resources.alert2;
                            labelOCSP.Text = "Chứng thư bị thu hồi vào " + p.Message;
                        }
                        else if ((p.Page & PageOptions.Option3) != 0)
                        {
                            pictureBoxOCSP.Image = Resources.alert2;
                            labelOCSP.Text = "Trường hợp 1 ";
                        }
                        else if ((p.Page & PageOptions.Option4) != 0)
                        {
                            pictureBoxOCSP.Image = Resources.alert2;
                            labelOCSP.Text = "Trường hợp 2 ";
                        }                       
                    }
            }
        }

        /// <summary>
        /// Runs when the verifier finishes, with the SignatureVerifier as sender. Any exception,
        /// including a failed cast or a null Result, sets the verdict row to the cannot-verify
        /// message instead of propagating.
        /// </summary>
        private void checker_EnqueueStatus(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                SignatureVerifier result = (SignatureVerifier)sender;


                // Shows ModifiedAt when Result.IsVisible is true and CreatedAt otherwise,
                // formatted as day/month/year with a 24-hour clock and seconds.
                labelValidTime.Text = string.Format("Hiệu lực theo chứng thư: {0}", (result.Result.IsVisible
                    ? result.Result.ModifiedAt
                    : result.Result.CreatedAt
                    ).ToString("dd/MM/yyyy HH:mm:ss"));

                // The CertInfo built from Thumbnail is kept in the link label's Tag, so
                // linkLabelSubject_LinkClicked can show its certificate later.
                CertInfo subject = new CertInfo(result.Result.Thumbnail);
                linkLabelSubject.Tag = subject;
                linkLabelSubject.Text = subject.ToString();

                // With the Option3 bit clear, the second group box is shown and the form grows to
                // MaximumSize (549 by 565) to make room for it. With the bit set, the box is
                // hidden and the form shrinks to MinimumSize (549 by 420). Both branches set the
                // signing-time label, from ModifiedAt here and from CreatedAt in the else branch.
                if ((result.Status & PageOptions.Option3) == 0)
                {
                    labelSigningTime.Text = string.Format("Thời gian ký theo  chữ ký: {0}", result.Result.ModifiedAt.ToString("dd/MM/yyyy HH:mm:ss"));

                    groupBoxKyNoiBo.Visible = true;
                    this.Size = this.MaximumSize;
                    this.Invalidate();

                    labelValidToTime.Text = string.Format("Hiệu lực theo đồng hồ máy chủ: {0}", result.Result.ModifiedAt.ToString("dd/MM/yyyy HH:mm:ss"));

                    // The second certificate comes from ImageData and feeds linkLabelSubject2 the
                    // same way.
                    subject = new CertInfo(result.Result.ImageData);
                    linkLabelSubject2.Text = subject.ToString();
                    linkLabelSubject2.Tag = subject;
                }
                else
                {
                    labelSigningTime.Text = string.Format("Thời gian ký theo  chữ ký: {0}", result.Result.CreatedAt.ToString("dd/MM/yyyy HH:mm:ss"));
                    groupBoxKyNoiBo.Visible = false;
                    this.Size = this.MinimumSize;
                    this.Invalidate();
                }
                // The Option2 and Option6 bits are checked first, so either one overrides
                // everything else. Otherwise only a status of exactly 0 or exactly Option11 counts
                // as valid, and any other value, such as Option11 combined with another bit, is
                // reported invalid.
                if ((result.Status & (PageOptions.Option2 | PageOptions.Option6)) != 0)
                {
                    pictureBoxValid.Image = Resources.alert2;
                    labelValid.Text = "Không thể xác nhận chữ ký ";
                }
                else if ((result.Status == 0)
                    || (result.Status == PageOptions.Option11))
                {
                    pictureBoxValid.Image = Resources.ok16;
                    labelValid.Text = "Chữ ký có thể xác thực.";
                }
                else
                {
                    pictureBoxValid.Image = Resources.alert2;
                    labelValid.Text = "Chữ ký không hợp lệ.";
                }
            }
            catch (Exception ex)
            {
                pictureBoxValid.Image = Resources.alert2;
                labelValid.Text = "Không thể xác nhận chữ ký ";
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void linkLabelSubject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Before the completion handler sets Tag, the cast yields null and reading X509
                // throws. The empty catch swallows that error and any error from the dialog, so
                // the click then does nothing.
                X509Certificate2UI.DisplayCertificate(((sender as LinkLabel).Tag as CertInfo).X509, this.Handle);
            }
            catch{}
        }

        private void linkLabelSubject2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Works the same way as linkLabelSubject_LinkClicked, for the certificate built
                // from ImageData.
                X509Certificate2UI.DisplayCertificate(((sender as LinkLabel).Tag as CertInfo).X509, this.Handle);
            }
            catch { }
        }

        private void frmVerifier_Shown(object sender, EventArgs e)
        {
           // Shown is wired in InitializeComponent, so verification starts only after the form is
           // first displayed, and progress updates land on controls already on screen.
           Verify();
        }
    }
}
