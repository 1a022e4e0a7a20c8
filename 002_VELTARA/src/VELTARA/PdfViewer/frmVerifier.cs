/*
 * Shows a dialog that checks one named signature in a file and reports the outcome step by step.
 * When the form is first shown, its Shown handler builds a SignatureVerifier from the stored file
 * path, signature name, filter names and online flag, then starts it. The verifier's progress
 * events fill three icon-and-label rows, first with a loading icon as each step begins and then
 * with a result icon and text. Its completion event fills the chain-status row, the signing time
 * and the signer link, and for timestamped signatures it also reveals an extra group that enlarges
 * the dialog. The signer and timestamp-authority links keep a CertInfo in their Tag so that a
 * click can open the certificate viewer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using VELTARACrypto;
using Paging;

namespace VELTARA.PdfViewer
{
    public class frmVerifier : Form
    {
        /// <summary>
        /// Path and signature name handed to SignatureVerifier when verification starts; the name
        /// is also appended in brackets to the window caption.
        /// </summary>
        string mSRC_File;
        string mSignature_Name;
        /// <summary>
        /// Read once, when the dialog is first shown, to set the verifier's OnlineCheckingAllowed.
        /// </summary>
        bool mAllowedOnlineChecking;
        bool mAllowedOCSPChecking;
        /// <summary>
        /// Passed as is to the verifier's FilterNames, so a null or empty array reaches it
        /// unchanged.
        /// </summary>
        string[] mAdditionalCRLs;
        X509Certificate2[] mAdditionalCerts;

        IContainer components;

        GroupBox groupBox1;
        Label label1;
        PictureBox PicValidChain;
        Label lblTimestampTime;
        Label lblInformation;
        GroupBox groupBox2;
        Label lblIsInValid;
        Label lblSubject;
        Label lblFromDate;
        Label lblErrorMsg;
        Button btnClose;
        PictureBox picIsInValid;
        PictureBox picFromDate;
        PictureBox picErrorMsg;
        GroupBox groupTspInfo;
        LinkLabel lklTsaName;
        Label label5;
        Label lblTsaDate;
        LinkLabel lblSubjectName;
        Panel panel1;

        /// <summary>
        /// Controls are built first so that the caption append lands on the designer's title; for
        /// example, signature name Sig1 gives a caption ending in [Sig1]. Nothing is verified here;
        /// that waits for the Shown event.
        /// </summary>
        public frmVerifier(string srcFile, string signatureName, bool allowedOnlineChecking, bool allowedOCSPChecking, string[] additionalCRLs)
        {
            InitializeComponent();
            mSRC_File = srcFile;
            mSignature_Name = signatureName;
            mAllowedOnlineChecking = allowedOnlineChecking;
            mAllowedOCSPChecking = allowedOCSPChecking;
            mAdditionalCRLs = additionalCRLs;
            Text += "[" + signatureName + "]";
        }

        /// <summary>
        /// Settable after construction, but the value only counts if set before the Shown event,
        /// when doVerifyMultipleCerts reads the field.
        /// </summary>
        public bool AllowedOnlineChecking
        {
            get
            {
                return mAllowedOnlineChecking;
            }
            set
            {
                mAllowedOnlineChecking = value;
            }
        }

        public bool AllowedOCSPChecking
        {
            get
            {
                return mAllowedOCSPChecking;
            }
            set
            {
                mAllowedOCSPChecking = value;
            }
        }

        /// <summary>
        /// Same timing rule as AllowedOnlineChecking: the array is copied into the verifier's
        /// FilterNames when the dialog is first shown.
        /// </summary>
        public string[] AdditionalCRLs
        {
            get
            {
                return mAdditionalCRLs;
            }
            set
            {
                mAdditionalCRLs = value;
            }
        }

        public X509Certificate2[] AdditionalCerts
        {
            get
            {
                return mAdditionalCerts;
            }
            set
            {
                mAdditionalCerts = value;
            }
        }

        /// <summary>
        /// Builds a fresh verifier on each call, wires its two events to this form and starts it.
        /// The wait cursor is reset in finally as soon as StartVerification returns or throws, so
        /// it does not track results that arrive later through WorkCompleted. Exceptions from
        /// construction or start go to an error message box and leave the result rows unchanged.
        /// </summary>
        void doVerifyMultipleCerts()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                SignatureVerifier verifyMulti = new SignatureVerifier(mSRC_File, mSignature_Name);
                verifyMulti.FilterNames = mAdditionalCRLs;
                verifyMulti.OnlineCheckingAllowed = mAllowedOnlineChecking;
                // Removing before adding keeps at most one copy of each handler attached to this
                // verifier instance.
                verifyMulti.ProgressChanged -= new ProgressChangedEventHandler(verifyMulti_ProgressChanged);
                verifyMulti.ProgressChanged += new ProgressChangedEventHandler(verifyMulti_ProgressChanged);
                verifyMulti.WorkCompleted -= new RunWorkerCompletedEventHandler(verifyMulti_WorkerCompleted);
                verifyMulti.WorkCompleted += new RunWorkerCompletedEventHandler(verifyMulti_WorkerCompleted);
                verifyMulti.StartVerification();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Xác thực thất bại", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Two payload types share this event: a ProgressState marks a step as started with the
        /// loading icon, and a VerificationProgress reports that step's result. In both,
        /// isSignValidate selects the row rather than a pass or fail outcome: NotYetValidate drives
        /// the bottom error row, Fail the data-integrity row and Pass the signing-time validity
        /// row. Any other payload type is ignored.
        /// </summary>
        void verifyMulti_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is ProgressState)
            {
                ProgressState ret = e.UserState as ProgressState;
                if (ret.isSignValidate == PdfSignatureValidity.NotYetValidate)
                {
                    picErrorMsg.Visible = true;
                    picErrorMsg.Image = Properties.Resources.loading2;
                    lblErrorMsg.Text = "Đang xác thực chứng thư số";
                    lblErrorMsg.Visible = true;
                }
                else if (ret.isSignValidate == PdfSignatureValidity.Fail)
                {
                    picIsInValid.Image = Properties.Resources.loading2;
                    picIsInValid.Visible = true;
                    lblIsInValid.Text = "Xác thực đữ liệu";
                    lblIsInValid.Visible = true;
                }
                else if (ret.isSignValidate == PdfSignatureValidity.Pass)
                {
                    picFromDate.Visible = true;
                    lblFromDate.Visible = true;
                    picFromDate.Image = Properties.Resources.loading2;
                    lblFromDate.Text = "Kiểm tra thuê bao ký";
                }
            }
            else if (e.UserState is VerificationProgress)
            {
                VerificationProgress ret = e.UserState as VerificationProgress;
                if (ret.isSignValidate == PdfSignatureValidity.NotYetValidate)
                {
                    picErrorMsg.Visible = true;
                    // These are exact comparisons, so a status that combines CERT_EXPIRED with
                    // other bits falls to the last branch and shows StatusMessage instead of
                    // closing the dialog.
                    if (ret.isCertStatusValidate == CertificateExceptionCode.NoError)
                    {
                        picErrorMsg.Image = Properties.Resources.ok16;
                        lblErrorMsg.Text = "Chứng thư số hợp lệ";
                    }
                    else if (ret.isCertStatusValidate == CertificateExceptionCode.UNTRUST_ROOT)
                    {
                        picErrorMsg.Image = Properties.Resources.okinfo;
                        lblErrorMsg.Text = "Chứng thư số tự ký";
                    }
                    else if (ret.isCertStatusValidate == CertificateExceptionCode.CERT_EXPIRED)
                    {
                        // An expired or not-yet-valid certificate at this step ends the dialog:
                        // once the message box is dismissed the form closes, so later results are
                        // not shown.
                        DialogResult rs = MessageBox.Show(string.Concat("Chứng thư số hết hạn hoặc chưa hợp lệ", ret.StatusMessage), "Xác thực thất bại", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                    }
                    else
                    {
                        picErrorMsg.Image = Properties.Resources.alert2;
                        lblErrorMsg.Text = ret.StatusMessage;
                    }
                }
                else if (ret.isSignValidate == PdfSignatureValidity.Fail)
                {
                    picIsInValid.Visible = true;
                    if (ret.isCertStatusValidate == CertificateExceptionCode.NoError)
                    {
                        picIsInValid.Image = Properties.Resources.ok16;
                        lblIsInValid.Text = "Dữ liệu đúng như lúc ký";
                    }
                    else
                    {
                        picIsInValid.Image = Properties.Resources.alert2;
                        lblIsInValid.Text = "Dữ liệu" + ret.StatusMessage;
                    }
                }
                else if (ret.isSignValidate == PdfSignatureValidity.Pass)
                {
                    if (ret.isCertStatusValidate == CertificateExceptionCode.NoError)
                    {
                        picFromDate.Image = Properties.Resources.ok16;
                        lblFromDate.Text = "Chứng thư số dùng được tại thời điểm ký";
                    }
                    else if ((ret.isCertStatusValidate & CertificateExceptionCode.CERT_EXPIRED) != 0)
                    {
                        picFromDate.Image = Properties.Resources.alert2;
                        lblFromDate.Text = "Chứng thư số dùng được tại thời điểm ký";
                    }
                    else
                    {
                        picFromDate.Image = Properties.Resources.alert2;
                        lblFromDate.Text = "Chứng thư số" + ret.StatusMessage;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the summary rows once the verifier finishes. If the run reported an error, only
        /// the chain row shows its message, and everything else keeps its current text.
        /// </summary>
        void verifyMulti_WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    PicValidChain.Image = Properties.Resources.alert2;
                    label1.Text = e.Error.Message;
                    return;
                }
                SignatureVerifier worker = (SignatureVerifier)sender;

                DateTime dtSignTime;
                // With a timestamp token, the timestamp authority's time is taken as the signing
                // time; otherwise the signer's own SignDate is used.
                if (!worker.SignatureInfo.IsTsp)
                    dtSignTime = worker.SignatureInfo.SignDate;
                else
                    dtSignTime = worker.SignatureInfo.TimestampDate;

                lblTimestampTime.Text = string.Format("Thời điểm ký {0}", dtSignTime.ToString("dd/MM/yyyy HH:mm:ss"));

                CertInfo certInfo = new CertInfo(worker.SignatureInfo.SignerCertificate);

                // The CertInfo stored in Tag is what the link click handlers read to open the
                // certificate viewer.
                lblSubjectName.Tag = certInfo;
                lblSubjectName.Text = certInfo.ToString();

                if (worker.SignatureInfo.IsTsp)
                {
                    lblTsaDate.Text = string.Format("Dấu thời gian {0}", worker.SignatureInfo.TimestampDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    groupTspInfo.Visible = true;
                    // MaximumSize is 866x605 and MinimumSize is 866x489; the 116 pixel difference
                    // makes room for the 115 pixel high timestamp group placed below the other
                    // groups.
                    this.Size = this.MaximumSize;
                    this.Invalidate();

                    label5.Text = string.Format("Thời điểm trên ngày giờ máy trạm lúc ký {0}", worker.SignatureInfo.SignDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    CertInfo tspCert = new CertInfo(worker.SignatureInfo.TSACertificate);
                    lklTsaName.Text = tspCert.ToString();
                    lklTsaName.Tag = tspCert;
                }
                else
                {
                    lblTsaDate.Text = string.Format("Dấu thời gian {0}", worker.SignatureInfo.SignDate.ToString("dd/MM/yyyy HH:mm:ss"));
                    groupTspInfo.Visible = false;
                    this.Size = this.MinimumSize;
                    this.Invalidate();
                }

                //Certificate is valid?
                if ((worker.Status & CertificateExceptionCode.CERT_EXPIRED) != 0)
                {
                    // The expired bit is tested first, so a status combining it with any other
                    // code shows as expired. Only an exact NoError or an exact UNTRUST_ROOT gets
                    // the ok or info icon; every other value gets the generic warning.
                    PicValidChain.Image = Properties.Resources.alert2;
                    label1.Text = "Chứng thư số hết hạn hoặc chưa hợp lệ";
                }
                else if (worker.Status == CertificateExceptionCode.NoError)
                {
                    PicValidChain.Image = Properties.Resources.ok16;
                    label1.Text = "Chứng nhận còn hiệu lực";
                }
                else if (worker.Status == CertificateExceptionCode.UNTRUST_ROOT)
                {
                    PicValidChain.Image = Properties.Resources.okinfo;
                    label1.Text = "Chứng thư số tự ký";
                }
                else
                {
                    PicValidChain.Image = Properties.Resources.alert2;
                    label1.Text = "Chứng nhận có vấn đề: ";
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading SignatureInfo or building a CertInfo ends up as text
                // in the chain row; labels already updated above keep their new values.
                PicValidChain.Image = Properties.Resources.alert2;
                label1.Text = ex.Message;
            }
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        void lblReverify_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tag stays unset until WorkCompleted stores a CertInfo, so a click before then throws
        /// inside the try, and the empty catch turns it into a no-op.
        /// </summary>
        void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel linkLabel = (LinkLabel)sender;
                X509Certificate2 Y = (linkLabel.Tag as CertInfo).X509;
                X509Certificate2UI.DisplayCertificate(Y, this.Handle);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same behaviour as linkLabel1_LinkClicked, but wired to the timestamp-authority link
        /// instead of the signer link.
        /// </summary>
        void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel linkLabel = (LinkLabel)sender;
                X509Certificate2 Y = (linkLabel.Tag as CertInfo).X509;
                X509Certificate2UI.DisplayCertificate(Y, this.Handle);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Verification starts only after the dialog is first displayed, so the progress rows can
        /// be painted as events arrive.
        /// </summary>
        void frmVerifier_Shown(object sender, EventArgs e)
        {
            doVerifyMultipleCerts();
        }

        /// <summary>
        /// Disposes the component container when one exists, then lets Form release its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed dialog layout. The three result rows in groupBox2 and the timestamp
        /// group start hidden and are revealed by the event handlers, while the chain row starts
        /// with the loading icon. The close button sits in a panel docked to the bottom, and the
        /// form stays on top of other windows and opens centred on screen.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVerifier));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblSubjectName = new System.Windows.Forms.LinkLabel();
            this.PicValidChain = new System.Windows.Forms.PictureBox();
            this.lblInformation = new System.Windows.Forms.Label();
            this.lblTimestampTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.picFromDate = new System.Windows.Forms.PictureBox();
            this.picIsInValid = new System.Windows.Forms.PictureBox();
            this.picErrorMsg = new System.Windows.Forms.PictureBox();
            this.lblTsaDate = new System.Windows.Forms.Label();
            this.lblFromDate = new System.Windows.Forms.Label();
            this.lblIsInValid = new System.Windows.Forms.Label();
            this.lblErrorMsg = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupTspInfo = new System.Windows.Forms.GroupBox();
            this.lklTsaName = new System.Windows.Forms.LinkLabel();
            this.lblSubject = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicValidChain)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFromDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIsInValid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorMsg)).BeginInit();
            this.groupTspInfo.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblSubjectName);
            this.groupBox1.Controls.Add(this.PicValidChain);
            this.groupBox1.Controls.Add(this.lblInformation);
            this.groupBox1.Controls.Add(this.lblTimestampTime);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 42);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.groupBox1.Size = new System.Drawing.Size(842, 104);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Xác thực chữ ký";
            // 
            // lblSubjectName
            // 
            this.lblSubjectName.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 0, 205);
            this.lblSubjectName.AutoEllipsis = true;
            this.lblSubjectName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubjectName.LinkColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblSubjectName.Location = new System.Drawing.Point(175, 77);
            this.lblSubjectName.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.lblSubjectName.Name = "lblSubjectName";
            this.lblSubjectName.Size = new System.Drawing.Size(650, 16);
            this.lblSubjectName.TabIndex = 8;
            this.lblSubjectName.TabStop = true;
            this.lblSubjectName.Text = "Name";
            this.lblSubjectName.VisitedLinkColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lblSubjectName.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // PicValidChain
            // 
            this.PicValidChain.Image = global::VELTARA.PdfViewer.Properties.Resources.loading2;
            this.PicValidChain.Location = new System.Drawing.Point(7, 17);
            this.PicValidChain.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.PicValidChain.Name = "PicValidChain";
            this.PicValidChain.Size = new System.Drawing.Size(25, 25);
            this.PicValidChain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PicValidChain.TabIndex = 1;
            this.PicValidChain.TabStop = false;
            // 
            // lblInformation
            // 
            this.lblInformation.AutoSize = true;
            this.lblInformation.Location = new System.Drawing.Point(43, 74);
            this.lblInformation.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(122, 26);
            this.lblInformation.TabIndex = 5;
            this.lblInformation.Text = "Cập nhật CRLs";
            // 
            // lblTimestampTime
            // 
            this.lblTimestampTime.AutoSize = true;
            this.lblTimestampTime.Location = new System.Drawing.Point(49, 46);
            this.lblTimestampTime.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.lblTimestampTime.Name = "lblTimestampTime";
            this.lblTimestampTime.Size = new System.Drawing.Size(775, 33);
            this.lblTimestampTime.TabIndex = 4;
            this.lblTimestampTime.Text = "Reason: ";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(43, 17);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(775, 26);
            this.label1.TabIndex = 2;
            this.label1.Text = "Chuỗi chứng thực chứng thư số";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.picFromDate);
            this.groupBox2.Controls.Add(this.picIsInValid);
            this.groupBox2.Controls.Add(this.picErrorMsg);
            this.groupBox2.Controls.Add(this.lblTsaDate);
            this.groupBox2.Controls.Add(this.lblFromDate);
            this.groupBox2.Controls.Add(this.lblIsInValid);
            this.groupBox2.Controls.Add(this.lblErrorMsg);
            this.groupBox2.Location = new System.Drawing.Point(12, 154);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.groupBox2.Size = new System.Drawing.Size(842, 137);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Kiểm tra hiệu lực của Chứng thư số";
            // 
            // picFromDate
            // 
            this.picFromDate.Image = global::VELTARA.PdfViewer.Properties.Resources.ok16;
            this.picFromDate.Location = new System.Drawing.Point(10, 74);
            this.picFromDate.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.picFromDate.Name = "picFromDate";
            this.picFromDate.Size = new System.Drawing.Size(25, 25);
            this.picFromDate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picFromDate.TabIndex = 11;
            this.picFromDate.TabStop = false;
            this.picFromDate.Visible = false;
            // 
            // picIsInValid
            // 
            this.picIsInValid.Image = global::VELTARA.PdfViewer.Properties.Resources.ok16;
            this.picIsInValid.Location = new System.Drawing.Point(10, 45);
            this.picIsInValid.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.picIsInValid.Name = "picIsInValid";
            this.picIsInValid.Size = new System.Drawing.Size(25, 25);
            this.picIsInValid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picIsInValid.TabIndex = 10;
            this.picIsInValid.TabStop = false;
            this.picIsInValid.Visible = false;
            // 
            // picErrorMsg
            // 
            this.picErrorMsg.Image = global::VELTARA.PdfViewer.Properties.Resources.loading2;
            this.picErrorMsg.Location = new System.Drawing.Point(10, 105);
            this.picErrorMsg.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.picErrorMsg.Name = "picErrorMsg";
            this.picErrorMsg.Size = new System.Drawing.Size(25, 25);
            this.picErrorMsg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picErrorMsg.TabIndex = 12;
            this.picErrorMsg.TabStop = false;
            this.picErrorMsg.Visible = false;
            // 
            // lblTsaDate
            // 
            this.lblTsaDate.AutoSize = true;
            this.lblTsaDate.Location = new System.Drawing.Point(43, 14);
            this.lblTsaDate.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblTsaDate.Name = "lblTsaDate";
            this.lblTsaDate.Size = new System.Drawing.Size(90, 26);
            this.lblTsaDate.TabIndex = 5;
            this.lblTsaDate.Text = "Thời điểm";
            // 
            // lblFromDate
            // 
            this.lblFromDate.Location = new System.Drawing.Point(40, 72);
            this.lblFromDate.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Size = new System.Drawing.Size(776, 25);
            this.lblFromDate.TabIndex = 7;
            this.lblFromDate.Text = "Kiểm tra hiệu lực của trong thời gian cho phép ";
            this.lblFromDate.Visible = false;
            // 
            // lblIsInValid
            // 
            this.lblIsInValid.Location = new System.Drawing.Point(42, 42);
            this.lblIsInValid.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.lblIsInValid.Name = "lblIsInValid";
            this.lblIsInValid.Size = new System.Drawing.Size(776, 25);
            this.lblIsInValid.TabIndex = 8;
            this.lblIsInValid.Text = "Xác thực dữ liệu";
            this.lblIsInValid.Visible = false;
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.Location = new System.Drawing.Point(42, 105);
            this.lblErrorMsg.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(776, 28);
            this.lblErrorMsg.TabIndex = 6;
            this.lblErrorMsg.Text = "Xây dựng lại chuỗi chứng thực";
            this.lblErrorMsg.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(718, 10);
            this.btnClose.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(112, 44);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Đóng";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupTspInfo
            // 
            this.groupTspInfo.Controls.Add(this.lklTsaName);
            this.groupTspInfo.Controls.Add(this.lblSubject);
            this.groupTspInfo.Controls.Add(this.label5);
            this.groupTspInfo.Location = new System.Drawing.Point(12, 301);
            this.groupTspInfo.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.groupTspInfo.Name = "groupTspInfo";
            this.groupTspInfo.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.groupTspInfo.Size = new System.Drawing.Size(482, 115);
            this.groupTspInfo.TabIndex = 10;
            this.groupTspInfo.TabStop = false;
            this.groupTspInfo.Text = "Thời gian ký";
            this.groupTspInfo.Visible = false;
            // 
            // lklTsaName
            // 
            this.lklTsaName.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 0, 205);
            this.lklTsaName.AutoSize = true;
            this.lklTsaName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklTsaName.LinkColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lklTsaName.Location = new System.Drawing.Point(15, 80);
            this.lklTsaName.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.lklTsaName.Name = "lklTsaName";
            this.lklTsaName.Size = new System.Drawing.Size(43, 16);
            this.lklTsaName.TabIndex = 8;
            this.lklTsaName.TabStop = true;
            this.lklTsaName.Text = "Name";
            this.lklTsaName.VisitedLinkColor = System.Drawing.Color.FromArgb(0, 0, 255);
            this.lklTsaName.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(15, 54);
            this.lblSubject.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(327, 26);
            this.lblSubject.TabIndex = 7;
            this.lblSubject.Text = "Về phía tổ chức cung cấp dịch vụ dấu thời gian";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 24);
            this.label5.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 26);
            this.label5.TabIndex = 6;
            this.label5.Text = "Thời điểm";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(12, 482);
            this.panel1.Margin = new System.Windows.Forms.Padding(5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(830, 64);
            this.panel1.TabIndex = 11;
            // 
            // frmVerifier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 561);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupTspInfo);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(866, 605);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(866, 489);
            this.Name = "frmVerifier";
            this.Padding = new System.Windows.Forms.Padding(12, 7, 12, 15);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kiểm tra chữ ký điện tử ";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.frmVerifier_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicValidChain)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFromDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIsInValid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picErrorMsg)).EndInit();
            this.groupTspInfo.ResumeLayout(false);
            this.groupTspInfo.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
