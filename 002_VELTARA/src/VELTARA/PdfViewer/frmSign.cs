/*
 * Signs a PDF with a certificate from the current user's personal store, at the page and rectangle
 * given to the constructor. On Shown it fills the signer-profile list and then the certificate
 * list. Choosing a certificate fills the detail labels, starts a background validity and
 * revocation check, and redraws the appearance preview from that certificate and the selected
 * profile. The check reports its outcome through ProgressChanged at 100, which sets currentCertOK
 * and enables or disables signing. Signing writes the preview image to a temp file, configures a
 * PdfSigner from the profile, proxy and TSA settings, and signs; the temp files are deleted when
 * the form closes.
 */
#region <<using>>

using VELTARA.Pki.Pdf;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

using VELTARA.Configuration;
using VELTARA.Pki;

#endregion

namespace VELTARA.PdfViewer
{
    public partial class frmSign : Form
    {
        #region << Private variable >>

        private const String defaultLabelLink = "Quản lý mẫu chữ ký ...";

        /// <summary>
        /// Written only by backWorker_ReportProgress; btnSignPdf_Click refuses to sign while this
        /// is false.
        /// </summary>
        bool currentCertOK = false;
        /// <summary>
        /// Certificate currently selected in drpCerts, or null when the combo text is empty. The
        /// background check reads it from a worker thread.
        /// </summary>
        CertInfo signCertInfo = null;
        String pdfFileName = null;
        /// <summary>
        /// Page and rectangle values are stored as given and passed unchanged to PdfSigner.Sign.
        /// </summary>
        int sign_CurrentPage;
        int sign_llx; //cordinates of the signature's lower left corner
        int sign_lly;
        int sign_width; //dimensions, in user units, of the signature appearance
        int sign_height;
        /// <summary>
        /// Temp image files created while signing; frmSign_FormClosing deletes them.
        /// </summary>
        List<String> filesList;
        /// <summary>
        /// Replaced with a fresh Configuration after the profile editor closes, so edits made there
        /// are picked up.
        /// </summary>
        Configuration.Configuration config;
        int rotation = 0;
        /// <summary>
        /// Taken from txtFileName when signing starts, before the checks that can still fail, and
        /// exposed through SavedFileName.
        /// </summary>
        String pdfSavedFileName = null;
        /// <summary>
        /// One worker is reused for every check; its handlers are attached before each run and
        /// detached in backWorker_WorkDone.
        /// </summary>
        BackgroundWorker backWorker = new BackgroundWorker();

        #endregion

        #region << Constructor >>

        /// <summary>
        /// Variant without a rotation argument; rotation stays 0.
        /// </summary>
        public frmSign(String srcFile, int page,
            int llx, int lly, int width, int height)
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            // Results are sent only through ReportProgress, which throws InvalidOperationException
            // unless WorkerReportsProgress is true.
            backWorker.WorkerReportsProgress = true;
            backWorker.WorkerSupportsCancellation = true;

            pdfFileName = srcFile;
            sign_CurrentPage = page;
            sign_llx = llx;
            sign_lly = lly;
            sign_width = width;
            sign_height = height;
            rotation = 0;  //default
            // Default output path: the source file's directory joined with
            // Constants.DefaultSavedFileName formatted with the source name without extension,
            // e.g. "a" for "C:\docs\a.pdf".
            txtFileName.Text = Path.Combine(Path.GetDirectoryName(pdfFileName),
                String.Format(Constants.DefaultSavedFileName,
                    Path.GetFileNameWithoutExtension(pdfFileName)));

            // The tooltip starts as a warning with no certificate info and changes only after a
            // check reports.
            _tipWarnCertInfos.SetToolTip(picShowCertInfo, Constants.MessageNoCertInfo);
            _tipWarnCertInfos.ToolTipIcon = ToolTipIcon.Warning;

            filesList = new List<String>();
            config = new Configuration.Configuration();
        }

        /// <summary>
        /// Same as the other constructor, except that the caller supplies the rotation passed to
        /// Sign.
        /// </summary>
        public frmSign(String srcFile, int page,
            int llx, int lly, int width, int height, int rotation)
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            backWorker.WorkerReportsProgress = true;
            backWorker.WorkerSupportsCancellation = true;

            pdfFileName = srcFile;
            sign_CurrentPage = page;
            sign_llx = llx;
            sign_lly = lly;
            sign_width = width;
            sign_height = height;
            this.rotation = rotation;
            txtFileName.Text = Path.Combine(Path.GetDirectoryName(pdfFileName),
                String.Format(Constants.DefaultSavedFileName,
                    Path.GetFileNameWithoutExtension(pdfFileName)));

            _tipWarnCertInfos.SetToolTip(picShowCertInfo, Constants.MessageNoCertInfo);
            _tipWarnCertInfos.ToolTipIcon = ToolTipIcon.Warning;

            filesList = new List<String>();
            config = new Configuration.Configuration();
        }
        #endregion

        #region << Public member >>

        /// <summary>
        /// Output path chosen when signing was last attempted; null if signing was never started.
        /// </summary>
        public String SavedFileName
        {
            get { return pdfSavedFileName; }
        }

        /// <summary>
        /// Page number the signature was placed on, as given to the constructor.
        /// </summary>
        public int SignedPageNumber
        {
            get { return sign_CurrentPage; }
        }
        #endregion

        #region << Background worker >>
        /// <summary>
        /// DoWork handler, run on a thread-pool thread. It sends one progress report at 100 whose
        /// UserState is null for a plain valid result, a string for a result confirmed via OCSP, or
        /// an Exception for any failure. Every failing status is thrown so the single catch turns
        /// it into the Exception report.
        /// </summary>
        private void backWorker_CheckIfCertRevoked(object backgroundWorker, DoWorkEventArgs e)
        {
            BackgroundWorker worker = backgroundWorker as BackgroundWorker;
            if (worker.CancellationPending == true)
            {
                e.Cancel = true;
                worker.ReportProgress(0, Constants.MessageWorkerCanceled);
                return;
            }
            //
            try
            {
                // No certificate is selected; this is reported like any other failure, so signing
                // stays disabled.
                if (signCertInfo == null)
                    throw new Exception(Constants.MessageCheckCertChooseEmpty);
                //Check for cert's validity, revocation, suppensions ...
                CertChecker checker = new CertChecker(signCertInfo.X509,
                    DateTime.Now,
                    true, //allow checking if cert was revoked before
                    false, //not allow for checking if cert is suspended
                    null);
                // Online access, OCSP use and extra CRL sources all come from the saved
                // configuration.
                checker.OnlineCheckingAllowed = config.AllowedOnlineCheckingCert;
                checker.CheckingViaOcsp = config.AllowedOCSPForCheckingSigningCert;
                checker.AdditionalCRLs = config.AdditionalCrls;

                // With auto-detect, the system proxy becomes the process-wide WebRequest default,
                // using the logged-on user's credentials when it has none, so later web requests
                // in this process use it too. Otherwise only this checker gets the configured
                // proxy. When no proxy is configured, nothing is changed here.
                if (config.UsedProxy)
                {
                    if (config.AutoDetectProxy)
                    {
                        IWebProxy prx = WebRequest.GetSystemWebProxy();
                        if (prx.Credentials == null)
                            prx.Credentials = CredentialCache.DefaultNetworkCredentials;
                        WebRequest.DefaultWebProxy = prx;
                    }
                    else
                    {
                        checker.Proxy = config.Proxy;
                    }
                }

                // Each failing status maps to its own user message, and both chain-building
                // failures share one message.
                switch (checker.Check())
                {
                    case CertChecker.CERT_NOT_TRUSTED:
                        throw new Exception(Constants.MessageCheckNoIssuerCert);
                    case CertChecker.INTERNAL_ERROR:
                        throw new Exception(Constants.MessageCheckNoCrl);
                    case CertChecker.CERT_EXPIRED:
                        throw new Exception(Constants.MessageCheckCertExpired);
                    case CertChecker.CERT_NOT_YET_VALID:
                        throw new Exception(Constants.MessageCheckCertNotValidYet);
                    case CertChecker.CERT_REVOKED:
                        throw new Exception(Constants.MessageCheckCertRevoked);
                    case CertChecker.UNKNOWN:
                        throw new Exception(Constants.MessageCheckCertSuppended);
                    case CertChecker.CERT_PATH_NOT_VALID: case CertChecker.CERT_HAS_UNSUPPORTED_CRITICAL_EXTENSION:
                        throw new Exception(Constants.MessageCheckChainBuildFailed);
                    case CertChecker.CERT_ISSUER_REVOKED:
                        throw new Exception(Constants.MessageCheckInvalidIssuerCert);
                    case CertChecker.NOT_COVERED:
                        throw new Exception(Constants.MessageCheckGotCrlExpired);
                    case CertChecker.NO_REVOCATION_SERVICES_COVERED:
                        throw new Exception(Constants.MessageCheckCannotGetCrlOrOcsp);
                    // A valid result with OCSP enabled carries a message string, so the UI shows
                    // that OCSP confirmed the certificate.
                    case CertChecker.VALID when checker.CheckingViaOcsp:
                        worker.ReportProgress(100, Constants.MessageCheckCertOkViaOCSP);
                        return;
                    // Covers VALID without OCSP and any status not listed above; both are reported
                    // as success with a null UserState.
                    default:
                        worker.ReportProgress(100);
                        return;
                }

            }
            catch (Exception excc)
            {
                // Any exception, from the checker or from the throws above, goes to the UI thread
                // as the UserState.
                worker.ReportProgress(100, excc);
            }
        }

        /// <summary>
        /// Runs on the UI thread because the worker was started from it. Only reports at 100 are
        /// acted on, so the cancellation report at 0 changes nothing. The UserState type picks one
        /// of three outcomes: null or string means valid and enables signing; Exception means
        /// invalid, shows the message in red and disables signing.
        /// </summary>
        private void backWorker_ReportProgress(object backgroundWorker, ProgressChangedEventArgs e)
        {
            //update GUI from old value with corresponding string
            if (e.ProgressPercentage == 100)
            {
                if (e.UserState == null)
                {
                    lbCertValidityStatus.Text = Constants.MessageCheckCertOKLabel;
                    lbCertValidityStatus.ForeColor = Color.Black;

                    _tipWarnCertInfos.SetToolTip(picShowCertInfo, Constants.MessageCheckCertOK);
                    _tipWarnCertInfos.ToolTipIcon = ToolTipIcon.Info;

                    btnSign.Enabled = true;
                    toolStripStatusLabel1.Text = Constants.MessageCheckCertOK;
                    picShowCertInfo.Image = VELTARA.PdfViewer.Properties.Resources.ok16;
                    btnSign.Enabled = true;

                    currentCertOK = true;
                }
                else
                {
                    // The OCSP-confirmed message is shown in the tooltip, the status strip and the
                    // validity label.
                    if (e.UserState is String)
                    {
                        _tipWarnCertInfos.SetToolTip(picShowCertInfo, (String)e.UserState);
                        _tipWarnCertInfos.ToolTipIcon = ToolTipIcon.Info;
                        btnSign.Enabled = true;
                        toolStripStatusLabel1.Text = (String)e.UserState;
                        picShowCertInfo.Image = VELTARA.PdfViewer.Properties.Resources.ok16;
                        btnSign.Enabled = true;

                        currentCertOK = true;
                        lbCertValidityStatus.Text = String.Format(Constants.MessageCheckCertOKLink, (String)e.UserState);
                        lbCertValidityStatus.ForeColor = Color.Black;
                    }
                    else
                    {
                        // Failure: the exception message goes to the tooltip, the status strip and
                        // the red validity label, and currentCertOK is cleared so signing is
                        // refused.
                        if (e.UserState is Exception)
                        {
                            Exception exc = (e.UserState as Exception);
                            _tipWarnCertInfos.SetToolTip(picShowCertInfo, exc.Message);
                            _tipWarnCertInfos.ToolTipIcon = ToolTipIcon.Warning;
                            btnSign.Enabled = false;
                            toolStripStatusLabel1.Text = Constants.MessageCheckCertInvalid + exc.Message;
                            picShowCertInfo.Image = VELTARA.PdfViewer.Properties.Resources.alert2;
                            currentCertOK = false;
                            lbCertValidityStatus.Text = String.Format(Constants.MessageCheckCertOKLink,
                                exc.Message);
                            lbCertValidityStatus.ForeColor = Color.Red;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-enables certificate selection and detaches the handlers that
        /// AskBackGroundWorkerToCheckIfCertRevoked attached. Without the detach, the next run would
        /// add a second set, and each check would then run and report once per earlier
        /// subscription.
        /// </summary>
        private void backWorker_WorkDone(object backgroundWorker,
            RunWorkerCompletedEventArgs e)
        {
            drpCerts.Enabled = true;
            backWorker.DoWork -= backWorker_CheckIfCertRevoked;
            backWorker.ProgressChanged -= backWorker_ReportProgress;
            backWorker.RunWorkerCompleted -= backWorker_WorkDone;
        }
        #endregion

        #region << Private member >>

        /// <summary>
        /// Starts one check of signCertInfo. A check already running makes this return silently;
        /// drpCerts is disabled during a run, so the user normally cannot change the selection
        /// then.
        /// </summary>
        private void AskBackGroundWorkerToCheckIfCertRevoked()
        {
            //check for cert
            if (backWorker.IsBusy)
                return;

            //setting up backgroundworker
            Application.DoEvents();
            // Handlers are attached per run so backWorker_WorkDone can detach them again.
            backWorker.DoWork += new DoWorkEventHandler(backWorker_CheckIfCertRevoked);
            backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ReportProgress);
            backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_WorkDone);

            // The completion and progress events are posted to this UI thread, so they cannot run
            // before the GUI updates below are done.
            backWorker.RunWorkerAsync();

            //update gui
            picShowCertInfo.Image = VELTARA.PdfViewer.Properties.Resources.loading2;
            toolStripStatusLabel1.Text = Constants.MessageCheckCertProcess;

            // Signing and certificate selection stay blocked until the check reports and
            // completes.
            btnSign.Enabled = false;
            drpCerts.Enabled = false;
        }

        #endregion

        #region << Private member >>

        /// <summary>
        /// Rebuilds drpCerts from CurrentUser\My, keeping only certificates now inside their
        /// validity period that have the NonRepudiation key usage. The previous choice is
        /// reselected by thumbprint. Example: the store holds A (expired), B and C (both usable)
        /// and C was chosen, so the list is [B, C] and index 1 is selected. If C is gone, index 0
        /// (B) is selected; an empty list gives -1.
        /// </summary>
        private void UpdateCertTrust()
        {
            CertInfo chosen = drpCerts.SelectedItem as CertInfo;
            int chosenIndex = 0;
            // The selected item is saved before clearing because Clear drops it.
            drpCerts.Items.Clear();
            X509Store store = new X509Store(StoreName.My,
                StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Enumerator certs = store.Certificates.GetEnumerator();
            while (certs.MoveNext())
            {
                X509Certificate2 cert = certs.Current;
                CertInfo info;
                //check if cert's usable for document signing
                if (cert.NotAfter.CompareTo(DateTime.Now) < 0)
                    continue;
                if (cert.NotBefore.CompareTo(DateTime.Now) > 0)
                    continue;
                info = new CertInfo(cert);
                // Certificates without NonRepudiation are left out of the list entirely, not just
                // marked.
                if ((info.KeyUsages & X509KeyUsageFlags.NonRepudiation) == 0)
                    continue;
                //store valid certs in list
                drpCerts.Items.Add(info);
                if (chosen != null && chosen.X509.Thumbprint == cert.Thumbprint)
                    chosenIndex = drpCerts.Items.Count - 1;
            }
            store.Close();

            // Selecting here goes through drpCerts_SelectedIndexChanged, which starts the
            // background check for that certificate.
            drpCerts.SelectedIndex = (drpCerts.Items.Count == 0) ? -1 : chosenIndex;
        }

        /// <summary>
        /// Lists the configured profiles in config order, followed by a trailing manage-profiles
        /// string. This keeps profile indices equal to config indices and makes the last index the
        /// editor action.
        /// </summary>
        private void UpdateProfile()
        {
            drpSignerProfiles.Items.Clear();
            foreach (SignerProfile prf in config.PdfSignerProfiles)
            {
                drpSignerProfiles.Items.Add(prf);
            }
            //add manage profile action
            drpSignerProfiles.Items.Add(Constants.MessageManagerProfile);
            // Example: 2 profiles give 3 items. DefaultSigner 1 selects index 1; DefaultSigner 2
            // would land on the manage entry, so index 0 is used instead.
            if (drpSignerProfiles.Items.Count > 1)
            {
                if (config.PdfSignerProfiles.DefaultSigner > -1)
                {
                    if (config.PdfSignerProfiles.DefaultSigner < drpSignerProfiles.Items.Count - 1)
                    {
                        drpSignerProfiles.SelectedIndex = config.PdfSignerProfiles.DefaultSigner;
                    }
                    else
                    {
                        drpSignerProfiles.SelectedIndex = 0;
                    }
                }
                else
                {
                    drpSignerProfiles.SelectedIndex = 0;
                }
            }
            else
            {
                // Only the manage entry exists; nothing is selected, so the editor does not open
                // by itself.
                drpSignerProfiles.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Redraws the preview panel for a certificate and a profile. A null profile becomes a
        /// default one and a null certificate uses example texts. The appearance mode decides which
        /// of the label and the picture is shown and how they are laid out. The description text is
        /// built, a font size is found that fits it, and then the profile image is loaded.
        /// </summary>
        private void UpdateProfilePreview(CertInfo cert, SignerProfile profile)
        {
            SignerProfile prf = profile;
            if (prf == null)
            {
                prf = new SignerProfile("Profile", null);
            }

            // Layout is chosen first because the font-fitting step below measures against the
            // label's resulting size.
            if (prf.AppearanceMode == SignerProfile.SignatureAppearanceMode.Description)
            {
                //preview mode = description only
                lbProfilePreview.Visible = true;
                lbProfilePreview.Dock = DockStyle.Fill;

                picPreview.Visible = false;
            }
            else
            {
                if (prf.AppearanceMode == SignerProfile.SignatureAppearanceMode.Image)
                {
                    //preview mode = image only
                    lbProfilePreview.Visible = false;

                    picPreview.Visible = true;
                    picPreview.Dock = DockStyle.Fill;
                }
                else
                {
                    //preview mode = image + description
                    lbProfilePreview.Visible = true;
                    // Image plus description: both controls are undocked and placed side by side
                    // at fixed positions inside pnlPreview.
                    lbProfilePreview.Dock = DockStyle.None;
                    lbProfilePreview.Location = new Point(189, 0); //control's default
                    lbProfilePreview.Size = new Size(183, 98); //control's default


                    picPreview.Visible = true;
                    picPreview.Dock = DockStyle.None;
                    picPreview.Location = new Point(0, 0); //control's default
                    picPreview.Size = new Size(183, 99); //control's default
                }
            }

            //show description
            if (prf.AppearanceMode != SignerProfile.SignatureAppearanceMode.Image)
            {
                StringBuilder sb = new StringBuilder();

                String CN; //common name
                String E; //Email
                String QString = "";

                // With no certificate, example name, email and unit texts stand in, chosen by
                // organisation or individual profile.
                if (cert == null)
                {
                    if (prf.IsOrgProfile)
                        CN = Constants.PreviewNameExOrganization;
                    else
                        CN = Constants.PreviewNameExIndividual;
                    E = Constants.PreviewEmailEx; //preview email
                    QString = "";
                    // The qualifier string joins, in this order and with PreviewOUSepChar between
                    // them, the parts enabled by ShowCQ3, ShowCQ2 and ShowCQ1.
                    if (prf.ShowCQ3)
                    {
                        QString = Constants.PreviewOUEx;
                    }
                    if (prf.ShowCQ2)
                    {
                        if (!String.IsNullOrEmpty(QString))
                            QString += Constants.PreviewOUSepChar;
                        QString += Constants.PreviewOEx;
                    }
                    if (prf.ShowCQ1)
                    {
                        if (!String.IsNullOrEmpty(QString))
                            QString += Constants.PreviewOUSepChar;
                        QString += Constants.PreviewCnEx;
                    }
                }
                else
                {
                    // With a certificate, ShowCQ3 uses the first OU, ShowCQ2 the second and
                    // ShowCQ1 the organisation. A missing OU is simply skipped.
                    CN = cert.CommonName;
                    E = cert.Email;
                    QString = "";
                    if (prf.ShowCQ3)
                    {
                        if (cert.OUs.Count > 0)
                        {
                            QString = cert.OUs[0];
                        }
                    }
                    if (prf.ShowCQ2)
                    {
                        if (cert.OUs.Count > 1)
                        {
                            if (!String.IsNullOrEmpty(QString))
                                QString += Constants.PreviewOUSepChar;
                            QString += (QString = cert.OUs[1]);
                        }
                    }
                    if (prf.ShowCQ1)
                    {
                        if (!String.IsNullOrEmpty(QString))
                            QString += Constants.PreviewOUSepChar;
                        QString += cert.O;
                    }
                }

                // Organisation profiles put the qualifiers on the name line after a separator;
                // individual profiles below put them on their own line. ShowLabel adds the label
                // prefixes in both cases.
                if (prf.IsOrgProfile) //profile to-chuc
                {
                    if (prf.ShowLabel)
                    {
                        sb.Append(Constants.PreviewLabDescription + CN);
                        if (!String.IsNullOrEmpty(QString))
                        {
                            sb.Append(Constants.PreviewOUSepChar);
                            sb.Append(QString);
                        }
                        if (prf.ShowEmail)
                        {
                            if (!String.IsNullOrEmpty(E))
                            {
                                sb.Append(Environment.NewLine);
                                sb.Append(Constants.PreviewLabEmail);
                                sb.Append(E);
                            }
                        }
                        if (prf.ShowDate)
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(Constants.PreviewLabTime);
                            sb.Append(DateTime.Now.ToString(Constants.PreviewDateFormat,
                              System.Globalization.CultureInfo.CreateSpecificCulture(Constants.PreviewDateLocale)));
                        }
                    }
                    else
                    {
                        sb.Append(CN);
                        if (!String.IsNullOrEmpty(QString))
                        {
                            sb.Append(Constants.PreviewOUSepChar);
                            sb.Append(QString);
                        }
                        if (prf.ShowEmail)
                        {
                            if (!String.IsNullOrEmpty(E))
                            {
                                sb.Append(Environment.NewLine);
                                sb.Append(E);
                            }
                        }
                        if (prf.ShowDate)
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(DateTime.Now.ToString(Constants.PreviewDateFormat,
                              System.Globalization.CultureInfo.CreateSpecificCulture(Constants.PreviewDateLocale)));
                        }
                    }
                }
                else //profile ca-nhan
                {
                    if (prf.ShowLabel)
                    {
                        sb.Append(Constants.PreviewLabDescription + CN);
                        if (prf.ShowEmail && !String.IsNullOrEmpty(E))
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(Constants.PreviewLabEmail);
                            sb.Append(E);
                        }
                        if (!String.IsNullOrEmpty(QString))
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(Constants.PreviewLabDescription);
                            sb.Append(QString);
                        }
                        if (prf.ShowDate)
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(Constants.PreviewLabTime);
                            sb.Append(DateTime.Now.ToString(Constants.PreviewDateFormat,
                              System.Globalization.CultureInfo.CreateSpecificCulture(Constants.PreviewDateLocale)));
                        }
                    }
                    else
                    {
                        sb.Append(CN);
                        if (prf.ShowEmail && !String.IsNullOrEmpty(E))
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(E);
                        }
                        if (!String.IsNullOrEmpty(QString))
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(QString);
                        }
                        if (prf.ShowDate)
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(DateTime.Now.ToString(Constants.PreviewDateFormat,
                              System.Globalization.CultureInfo.CreateSpecificCulture(Constants.PreviewDateLocale)));
                        }
                    }
                }
                // Grows the font from 7 px by 1 px until the bold text, word-wrapped into a square
                // box, is taller than the label or the size passes 30. The box side is the smaller
                // of half the label width and the label height. Example: a 183x98 label gives 91,
                // so the text is measured into 91x81.
                Single fontsize = 7;
                while (true)
                {
                    int picWidth = lbProfilePreview.Width / 2 > lbProfilePreview.Height ?
                        lbProfilePreview.Height :
                        lbProfilePreview.Width / 2 - 0;
                    Size real;
                    using (System.Drawing.Font measureFont = new System.Drawing.Font(Constants.PreviewFontName, fontsize,
                            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel))
                        real = TextRenderer.MeasureText(sb.ToString(),
                            measureFont,
                            new Size(picWidth, picWidth - 10),
                            TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
                    // The loop therefore ends with at most 31 px; if the text is first too tall at
                    // 12 px, the loop stops at 12.
                    if (real.Height > lbProfilePreview.Height || fontsize > 30)
                        break;
                    fontsize += 1f;
                }
                // The label gets the size after the loop plus 1 px, in a regular style, e.g. 13 px
                // when the loop stopped at 12.
                lbProfilePreview.Font = new System.Drawing.Font(Constants.PreviewFontName, fontsize + 1f,
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                lbProfilePreview.Text = sb.ToString();
            }

            //show image
            if (prf.AppearanceMode != SignerProfile.SignatureAppearanceMode.Description)
            {
                // With no stored image, picPreview keeps whatever image it already shows. That
                // image is also what btnSignPdf_Click saves as the signature picture.
                if (!String.IsNullOrEmpty(prf.ImageBase64))
                {
                    try
                    {
                        Image newImage = (Image)(prf.Image);
                        Image oldImage = picPreview.Image;
                        picPreview.Image = newImage;
                        // The old image is disposed only when it is a different object, so the one
                        // now shown is never disposed.
                        if (oldImage != null && oldImage != newImage)
                            oldImage.Dispose();
                    }
                    catch
                    { }
                }
            }
        }

        #endregion

        #region << Event >>

        /// <summary>
        /// A null selection, as after the list is cleared, is ignored; drpCerts_TextChanged handles
        /// the empty state.
        /// </summary>
        private void drpCerts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpCerts.SelectedItem == null)
                return;
            lbCertInfo.Visible = true;
            lbCertIssuer.Visible = true;
            lbCertPeriod.Visible = true;
            lbCertValidityStatus.Visible = true;
            lbCertValidityResult.Visible = true;
            lbLabelChooseCertEmpty.Visible = false;

            // Stored for the background check, the preview and signing.
            signCertInfo = drpCerts.SelectedItem as CertInfo;
            lbCertIssuer.Text = String.Format(Constants.MessageIssuerCertInfo,
                signCertInfo.IssuerName);
            lbCertInfo.Text = String.Format(Constants.MessageCertInfo,
                signCertInfo.ToString());
            lbCertPeriod.Text = String.Format(Constants.MessageCertInfo,
                signCertInfo.Period);

            picShowCertInfo.Image = VELTARA.PdfViewer.Properties.Resources.loading2;

            // The check starts before the preview is redrawn, so the loading icon and the disabled
            // controls appear at once.
            AskBackGroundWorkerToCheckIfCertRevoked();

            //update preiview
            SignerProfile prf = new SignerProfile("Profile", null);
            try
            {
                // When the manage-profiles string is selected, this yields null and the preview
                // falls back to a default profile.
                prf = drpSignerProfiles.SelectedItem as SignerProfile;
            }
            catch
            {
            }
            UpdateProfilePreview(signCertInfo, prf);

            // Repaints the details group at once, since the handler keeps the UI thread busy.
            gbCertDetails.Update();
        }

        /// <summary>
        /// Empty combo text means no certificate. The details are hidden, the placeholder label is
        /// shown, signCertInfo is cleared and the warning tooltip is restored.
        /// </summary>
        private void drpCerts_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(drpCerts.Text))
            {
                //
                signCertInfo = null;
                lbCertPeriod.Visible = false;
                lbCertIssuer.Visible = false;
                lbCertInfo.Visible = false;
                lbCertValidityStatus.Visible = false;
                lbCertValidityResult.Visible = false;
                lbLabelChooseCertEmpty.Visible = true;

                _tipWarnCertInfos.SetToolTip(picShowCertInfo, Constants.MessageNoCertInfo);
                _tipWarnCertInfos.ToolTipIcon = ToolTipIcon.Warning;

                gbCertDetails.Update();
            }
        }

        /// <summary>
        /// A profile updates the preview. The trailing string opens the profile editor modally; the
        /// configuration is then reloaded and the list rebuilt, and reselecting the default in
        /// UpdateProfile re-enters this handler with a profile.
        /// </summary>
        private void drpSignerProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpSignerProfiles.SelectedItem != null)
            {
                if (drpSignerProfiles.SelectedItem is SignerProfile)
                {
                    SignerProfile prf = drpSignerProfiles.SelectedItem as SignerProfile;
                    UpdateProfilePreview(signCertInfo, prf);
                }
                else
                {
                    if (drpSignerProfiles.SelectedIndex ==
                        drpSignerProfiles.Items.Count - 1) //user wants to edit profiles
                    {
                        frmConfig myFrom = new frmConfig(true);
                        myFrom.ShowDialog();
                        myFrom.Dispose();
                        config = new Configuration.Configuration();
                        UpdateProfile();
                    }
                }
            }
        }

        /// <summary>
        /// Profiles are loaded first, so the certificate selection made by UpdateCertTrust previews
        /// with a profile already selected.
        /// </summary>
        private void frmSign_Shown(object sender, EventArgs e)
        {
            UpdateProfile();
            UpdateCertTrust();
        }

        /// <summary>
        /// Signs synchronously on the UI thread. It refuses while a check is running or the last
        /// check failed. The preview image goes to a temp file, limited to 3.5 MB, and is handed to
        /// PdfSigner together with the profile flags, TSA and proxy settings. Success sets
        /// DialogResult.OK; any failure is shown in lbSignResult and the dialog stays open.
        /// </summary>
        private void btnSignPdf_Click(object sender, EventArgs e)
        {
            //check if backgroundworker for checking cert is running
            picSignResult.Image = VELTARA.PdfViewer.Properties.Resources.loading2;
            picSignResult.Visible = true;
            lbSignResult.Visible = true;
            if (backWorker != null)
            {
                // Signing with a certificate whose check has not finished is refused; the message
                // asks the user to wait.
                if (backWorker.IsBusy)
                {
                    picSignResult.Image = VELTARA.PdfViewer.Properties.Resources.alert2;
                    lbSignResult.Text = Constants.MessageBackGroundCheckerIsRunning;
                    return;
                }
            }

            //load profile settings
            SignerProfile prf = null;
            try
            {
                prf = drpSignerProfiles.SelectedItem as SignerProfile;
            }
            catch { }

            if (prf == null)
                prf = new SignerProfile("Profile", null);

            Bitmap bit = null;
            try
            {
                Cursor = Cursors.WaitCursor;
                toolStripStatusLabel1.Text = Constants.MessageSigningPDFWork;
                lbSignResult.Text = Constants.MessageWorkProcess;
                // currentCertOK reflects the last completed check of the selected certificate.
                if (!currentCertOK)
                    throw new Exception(Constants.MessageSignCertNotOk);

                // The path is recorded before saving so that FormClosing deletes the file even if
                // a later step fails. Image.FromFile keeps the file locked until the bitmap is
                // disposed.
                String imageFileName = Path.GetTempFileName();
                filesList.Add(imageFileName);
                picPreview.Image.Save(imageFileName);

                bit = (Bitmap)(System.Drawing.Image.FromFile(imageFileName));
                pdfSavedFileName = this.txtFileName.Text;
                FileInfo info = new FileInfo(imageFileName);
                // Size in MB, rounded to 2 places. Example: 3,700,000 bytes is 3.5286, which
                // rounds to 3.53 and is rejected; 3,670,016 bytes is exactly 3.50 and is allowed.
                decimal size = Decimal.Round(((decimal)info.Length / (decimal)1024) / (decimal)1024, 2,
                    MidpointRounding.AwayFromZero);
                if (size.CompareTo(3.5M) > 0)
                    throw new Exception(Constants.MessageImageTooLarge);

                // Profile modes map one to one onto iTextSharp rendering modes, with image plus
                // description as the fallback.
                iTextSharp.text.pdf.PdfSignatureAppearance.RenderingMode imageMode;
                if (prf.AppearanceMode == SignerProfile.SignatureAppearanceMode.Description)
                    imageMode = iTextSharp.text.pdf.PdfSignatureAppearance.RenderingMode.DESCRIPTION;
                else if (prf.AppearanceMode == SignerProfile.SignatureAppearanceMode.Image)
                    imageMode = iTextSharp.text.pdf.PdfSignatureAppearance.RenderingMode.GRAPHIC;
                else
                    imageMode = iTextSharp.text.pdf.PdfSignatureAppearance.RenderingMode.GRAPHIC_AND_DESCRIPTION;

                VELTARA.Pki.Pdf.PdfSigner ctrPdfSigning = new VELTARA.Pki.Pdf.PdfSigner(pdfFileName, pdfSavedFileName, signCertInfo.X509);
                ctrPdfSigning.Reason = String.Format(Constants.MessageSignReasonSign, signCertInfo.ToString());
                ctrPdfSigning.Location = Constants.MessageSignLocation;
                ctrPdfSigning.SignatureImage = bit;
                ctrPdfSigning.SignatureAppearance = imageMode;
                ctrPdfSigning.ShowLabel = prf.ShowLabel;
                ctrPdfSigning.ShowEmail = prf.ShowEmail;
                ctrPdfSigning.ShowCQ1 = prf.ShowCQ1;
                ctrPdfSigning.ShowCQ2 = prf.ShowCQ2;
                ctrPdfSigning.ShowCQ3 = prf.ShowCQ3;
                ctrPdfSigning.ShowDate = prf.ShowDate;
                ctrPdfSigning.IsOrgProfile = prf.IsOrgProfile;
                // Progress messages from the signer are shown in lbSignResult by
                // OnChangePdfProcessingMessage.
                ctrPdfSigning.PdfProcessing += new PdfEventHandler(OnChangePdfProcessingMessage);
                ctrPdfSigning.UsedTsa = config.UsedTsa;
                ctrPdfSigning.TsaUrl = config.TsaAddress;
                ctrPdfSigning.UsedProxy = config.UsedProxy;
                // prx is set only for a manual proxy. Auto-detect changes the process-wide default
                // instead, and no proxy clears that default, which also affects later checks.
                System.Net.WebProxy prx = null;
                try
                {
                    if (config.UsedProxy)
                    {
                        if (config.AutoDetectProxy)
                        {
                            IWebProxy p = WebRequest.GetSystemWebProxy();
                            if (p.Credentials == null)
                                p.Credentials = CredentialCache.DefaultNetworkCredentials;
                            WebRequest.DefaultWebProxy = p;
                        }
                        else
                        {
                            prx = new System.Net.WebProxy(config.PxAddress, config.PxPort);
                            prx.BypassProxyOnLocal = config.BypassPxForLocal;
                            if (config.UsePxAuth)
                            {
                                prx.Credentials = new System.Net.NetworkCredential(
                                    config.PxUsername, config.PxPassword);
                            }
                        }
                    }
                    else
                    {
                        System.Net.WebRequest.DefaultWebProxy = null;
                    }
                    ctrPdfSigning.Proxy = prx;
                }
                catch { throw; }

                // Uses the page, rectangle and rotation given to the constructor.
                ctrPdfSigning.Sign(sign_CurrentPage,
                    sign_llx, sign_lly, sign_width, sign_height, rotation);

                lbSignResult.Text = Constants.MessageSignSuccess;
                picSignResult.Image = VELTARA.PdfViewer.Properties.Resources.ok16;

                //Finishing ...
                DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                // The error is shown and the dialog stays open, so the user can change settings
                // and try again.
                picSignResult.Image = VELTARA.PdfViewer.Properties.Resources.alert2;
                lbSignResult.Text = String.Format(Constants.MessageSignError, exc.Message);
                Console.WriteLine(exc.Message);
            }
            finally
            {
                // The bitmap is disposed here in every case, which releases the lock on the temp
                // file; the file itself is deleted on close.
                if (bit != null)
                {
                    bit.Dispose();
                }
                Cursor = Cursors.Default;
                toolStripStatusLabel1.Text = Constants.MessageDefaultReady;
            }
        }

        /// <summary>
        /// Runs on the UI thread during the synchronous Sign call; DoEvents lets the label repaint
        /// between signing steps.
        /// </summary>
        private void OnChangePdfProcessingMessage(PdfProcessingEventArgs e)
        {
            //update message to label
            Application.DoEvents();
            lbSignResult.Text = e.Message;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The dialog is seeded from the current path. Text that Path rejects is ignored, and the
        /// dialog then opens at its default location.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog folderBrowserDialog = new SaveFileDialog();
            folderBrowserDialog.Filter = Constants.FilterPdfExtension;
            try
            {
                if (txtFileName.Text != "")
                {
                    folderBrowserDialog.InitialDirectory = Path.GetDirectoryName(txtFileName.Text);
                    folderBrowserDialog.FileName = Path.GetFileNameWithoutExtension(txtFileName.Text);
                }
            }
            catch (Exception)
            { }
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                txtFileName.Text = folderBrowserDialog.FileName;
            }
        }

        /// <summary>
        /// Opens the standard Windows certificate viewer for the selected certificate; errors from
        /// it are ignored.
        /// </summary>
        private void lbCertValidityResult_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (signCertInfo == null)
                    return;
                X509Certificate2UI.DisplayCertificate(signCertInfo.X509, Handle);
            }
            catch { }
        }

        /// <summary>
        /// Disposes the preview image and deletes every recorded temp file. The first exception
        /// from either step ends the cleanup and is only written to the console.
        /// </summary>
        private void frmSign_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                picPreview.Image.Dispose();

                foreach (String str in filesList)
                {
                    File.Delete(str);
                }
            }
            catch (Exception exc)
            { Console.WriteLine(exc.Message); }
        }

        /// <summary>
        /// The store is reread each time the list opens, so certificates added while the dialog is
        /// open appear.
        /// </summary>
        private void drpCerts_DropDown(object sender, EventArgs e)
        {
            UpdateCertTrust();
        }
        #endregion
    }
}
