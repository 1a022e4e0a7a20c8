/*
 * Checks whether a newer version of the installed program exists and, when the user asks,
 * downloads, verifies and silently installs it. All long work runs on the single BackgroundWorker
 * bw. Each phase attaches its handlers just before RunWorkerAsync and detaches them in its
 * completed handler. The check phase reads the installed version, downloads a JSON version file,
 * parses it and compares versions. The install phase downloads the package, adds two embedded CA
 * certificates to current-user stores, checks the package signature and signer thumbprint, and
 * runs msiexec. Worker code reaches controls only through ShowFrame and ShowProgress, which
 * marshal with Invoke, so the window handle must exist before any phase starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using VELTARA.Configuration;
using VELTARA.Pki;
using Microsoft.Win32;
using System.Net;
using System.Security.Cryptography.X509Certificates;
namespace VELTARA.PdfUpdater
{
    public partial class frmMain : MetroForm
    {
        /// <summary>
        /// Single accepted signer thumbprint, compared only by ApplyUpdate; the install phase
        /// compares against CERT_THUMBPRINTS instead.
        /// </summary>
        private const string CERT_THUMBPRINT = "8E01F3D06D05D83D73F5D8B15C295C9FB0BAB8DB";
        /// <summary>
        /// Key under which both CheckForUpdate overloads record the time of the latest check
        /// through XRegistry.
        /// </summary>
        private const string VSIGNPDFREGKEY_32 = @"SOFTWARE\VELTARA\Pdf";
        private const string VSIGNPDFREGKEY_64 = @"Software\Wow6432Node\VELTARA\Pdf";

        /// <summary>
        /// Installed version plus the version-info URL list, filled by GetClientInfo during the
        /// check phase.
        /// </summary>
        private ClientInfo clientInfo;
        /// <summary>
        /// Parsed from the downloaded JSON file. Its Version names the install temp folder and is
        /// shown by the success and up-to-date frames, and its UpdateUrls feed the package
        /// download, so it must be set before InstallUpdate or those frames run.
        /// </summary>
        private ClientInfo updateInfo;
        /// <summary>
        /// Only the current downloader is kept. ShowProgress is unsubscribed from the old one
        /// before it is replaced, so a stale instance cannot keep writing to the labels. After
        /// DownloadSync, its DownloadingTo holds the local path of the downloaded file.
        /// </summary>
        private FileDownloader downloader;
        /// <summary>
        /// Created in the constructor and read only by ConfigureProxySettings.
        /// </summary>
        private Configuration.Configuration config;
        /// <summary>
        /// Shared by the check and install phases. A phase may only start after the previous one's
        /// completed handler has removed its handlers; otherwise both DoWork handlers would run on
        /// the next start.
        /// </summary>
        private BackgroundWorker bw = new BackgroundWorker();
        /// <summary>
        /// Candidate addresses of the version file. GetClientInfo copies the whole array into
        /// clientInfo.UpdateUrls, and FileDownloader receives the full list.
        /// </summary>
        private string[] URLS_VERSION_INFO = new string[] {
                                  "http://pdfupdate.example/setup/vSignPdf/update.json",
                                  "\u200Ehttp://mirror1.pdfupdate.example/setup/vSignPdf/update.json",
                                  "\u200Ehttp://mirror2.pdfupdate.example/setup/vSignPdf/update.json",
                                  "https://mirror3.pdfupdate.example:8987/setup/vSignPdf/update.json",
                                  "\u200Ehttp://mirror4.pdfupdate.example/setup/vSignPdf/update.json"
                              };

        /// <summary>
        /// Signer thumbprints accepted by bw_InstallUpdate. The comparison ignores case, so
        /// lowercase and uppercase entries both match X509Certificate2.Thumbprint.
        /// </summary>
        private string[] CERT_THUMBPRINTS = new string[]{
            "31922e438e3dc1427c5662f11ab97dc89b66900f",
            "8E01F3D06D05D83D73F5D8B15C295C9FB0BAB8DB",
            "\u200E7fbb6693bcef4c74c9eb722397d86f7b49b54724",
            "65137bf481c87d266054889da7414970d1a382dd"
        };

        /// <summary>
        /// When true, the form stays hidden at start. bw_DoCheckCompleted then shows a hidden form
        /// only if an update was found, and closes it otherwise.
        /// </summary>
        public bool SilentCheck = true;


        #region "CHECK_FOR_UPDATES"

        /// <summary>
        /// Check phase, run on the worker thread. It sets e.Result to true only for a newer remote
        /// version and to false otherwise. On an exception, Result stays null, which the completed
        /// handler treats as no update.
        /// </summary>
        private void bw_DoCheckForUpdate(object sender, DoWorkEventArgs e)
        {
            try
            {
                // ShowFrame uses a synchronous Invoke, so the worker waits here until the UI
                // thread has switched panels.
                ShowFrame(Frame.Checking);
                // The ReportProgress percentage is ignored; the handler reads the array [percent,
                // message, status, payload]. A percent of -1 falls outside 0..100, so ShowProgress
                // leaves the bar alone and only updates lbStatus.
                bw.ReportProgress(0, new object[] { -1, "Kiểm tra thông tin cập nhật...", ProgressStatus.None, null });
                // Throws when no installed version can be found, which sends control to the catch
                // and the Error frame.
                clientInfo = GetClientInfo();
                bw.ReportProgress(0, new object[] { -1, "Kiểm tra thông tin cập nhật....", ProgressStatus.None, null });
                // The folder name is "w" plus the current seconds and hundredths. For example,
                // 14:03:27.45 gives "w2745" and 14:03:07.45 gives "w745".
                tempDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VELTARA\\Pdf\\Update\\w" + DateTime.Now.ToString("sff"));
                Directory.CreateDirectory(tempDirectory);

                bw.ReportProgress(0, new object[] { -1, "Kiểm tra thông tin cập nhật...", ProgressStatus.None, null });
                // Detaches the previous downloader so its events stop reaching ShowProgress.
                if (downloader != null)
                {
                    downloader.Downloading -= ShowProgress;
                }
                downloader = new FileDownloader(clientInfo.UpdateUrls, tempDirectory);
                downloader.Downloading += ShowProgress;
                // Blocks the worker until the download ends; GetUpdateInfo then reads the file at
                // DownloadingTo.
                downloader.DownloadSync();
                updateInfo = GetUpdateInfo(downloader.DownloadingTo);
                // The parsed data now lives in updateInfo, so the downloaded JSON and its folder
                // are no longer needed.
                RemoveTempDirectory();
                // Only a positive comparison of the remote version against the installed one
                // offers the update; any other result shows the up-to-date frame.
                if (VersionTools.Compare(updateInfo.Version, clientInfo.Version) > 0)
                {
                    ShowFrame(Frame.UpdateInfo);
                    e.Result = true;
                }
                else
                {
                    ShowFrame(Frame.AlreadyUpToDate);
                    e.Result = false;
                }
            }
            catch (Exception ex)
            {
                // Both error fields are set before ShowFrame because the Error frame reads
                // errorTitle and errorEx.Message when it is drawn.
                errorTitle = "Lỗi kiểm tra thông tin cập nhật.";
                errorEx = ex;
                ShowFrame(Frame.Error);
                RemoveTempDirectory();
            }
        }

        /// <summary>
        /// Unpacks the four-element array built by the ReportProgress calls. Casts throw
        /// InvalidCastException if a caller changes that layout or passes a non-int percent.
        /// </summary>
        private void bw_DoCheckChanged(object sender, ProgressChangedEventArgs e)
        {
            object[] args = (object[])e.UserState;
            int percentDone = (int)args[0];
            string message = (string)args[1];
            ProgressStatus status = (ProgressStatus)args[2];
            object payload = (object)args[3];
            ShowProgress(percentDone, message, status, payload);
        }

        /// <summary>
        /// Detaches the check handlers first, so a later InstallUpdate does not run the check
        /// again. It then decides on the UI thread whether the form should appear.
        /// </summary>
        private void bw_DoCheckCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bw.DoWork -= bw_DoCheckForUpdate;
            bw.ProgressChanged -= bw_DoCheckChanged;
            bw.RunWorkerCompleted -= bw_DoCheckCompleted;
            this.Invoke((MethodInvoker)(() =>
            {
                //Trường hợp check auto thì không hiện lên, check manual thì hiện lên  

                try
                {
                    // Null Result means the check threw. For example, a silent check that fails
                    // leaves the form hidden, so it closes without ever showing its error frame.
                    bool hasUpdate = (e.Result != null) ? (bool)e.Result : false;
                    // A form already visible from a manual check stays open whatever the outcome,
                    // showing the frame the worker set.
                    if (!this.Visible && hasUpdate)
                    {
                        this.Show();
                        // Setting TopMost and then clearing it brings the window to the front once
                        // without leaving it always on top.
                        this.TopMost = true;
                        this.TopMost = false;
                    }
                    else if (!this.Visible)
                    {
                        this.Close();
                    }
                }
                catch { }
            }));
        }

        /// <summary>
        /// Kiểm tra và hiển thị kết quả cập nhật
        /// </summary>
        public void CheckForUpdate()
        {
            // In a manual check the form is shown before the worker starts. DoEvents first
            // processes pending window messages.
            if (!SilentCheck)
            {
                Application.DoEvents();
                this.Show();
                this.TopMost = true;
                this.TopMost = false;
            }
            try
            {
                // Registry failures are swallowed so that a write error never stops the check. The
                // time is stored in current-culture text.
                XRegistry reg = new XRegistry(VSIGNPDFREGKEY_32);

                reg.Write("LastCheckingUpdate", System.DateTime.Now.ToString());
            }
            catch { }
            // Must not run while bw is busy: RunWorkerAsync throws InvalidOperationException when
            // IsBusy, after these handlers have already been added.
            bw.DoWork += bw_DoCheckForUpdate;
            bw.ProgressChanged += bw_DoCheckChanged;
            bw.RunWorkerCompleted += bw_DoCheckCompleted;
            bw.RunWorkerAsync();

        }

        /// <summary>
        /// Kiểm tra và hiển thị kết quả cập nhật
        /// </summary>
        /// <param name="silent">Ẩn hiện</param>
        public void CheckForUpdate(bool silent)
        {
            // Stores the flag before the visibility test. Apart from skipping DoEvents, the steps
            // match the parameterless overload.
            SilentCheck = silent;
            if (!SilentCheck)
            {
                this.Show();
                this.TopMost = true;
                this.TopMost = false;
            }
            try
            {
                XRegistry reg = new XRegistry(VSIGNPDFREGKEY_32);

                reg.Write("LastCheckingUpdate", System.DateTime.Now.ToString());
            }
            catch { }

            bw.DoWork += bw_DoCheckForUpdate;
            bw.ProgressChanged += bw_DoCheckChanged;
            bw.RunWorkerCompleted += bw_DoCheckCompleted;
            bw.RunWorkerAsync();


        }

        #endregion

        #region "INSTALLING UPDATE"
        /// <summary>
        /// Install phase, run on the worker thread. Every failure ends in the Error frame rather
        /// than in e.Result, so bw_DoInstallCompleted only has to detach the handlers.
        /// </summary>
        private void bw_InstallUpdate(object sender, DoWorkEventArgs e)
        {

            try
            {
                ShowFrame(Frame.DownloadingSetup);
                bw.ReportProgress(0, new object[] { 0, "Đang tải cập nhật mới ....", ProgressStatus.None, null });

                //get update link
                tempDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VELTARA\\Pdf\\Update\\" + updateInfo.Version);

                // The download folder is named after the remote version; for example, version
                // "2.1.0" gives Update\2.1.0. CreateDirectory succeeds if the folder already
                // exists.
                Directory.CreateDirectory(tempDirectory);
                // Copies the URLs into a separate list. A null UpdateUrls throws here and lands in
                // the outer catch as a download error.
                List<string> urls = new List<string>();
                foreach (string url in updateInfo.UpdateUrls)
                {
                    urls.Add(url);
                }


                // Percent 1 moves the bar just off zero to show the download has begun.
                bw.ReportProgress(0, new object[] { 1, "Đang tải cập nhật mới ...", ProgressStatus.None, null });
                if (downloader != null)
                {
                    downloader.Downloading -= ShowProgress;
                }
                downloader = new FileDownloader(urls, tempDirectory);
                downloader.Downloading += ShowProgress;
                // Blocks until the package is downloaded; DownloadingTo is then the file that is
                // verified and passed to msiexec.
                downloader.DownloadSync();
                // The InstallUpdates frame resets the bar to 0 for the certificate and
                // installation steps.
                ShowFrame(Frame.InstallUpdates);

                bw.ReportProgress(0, new object[] { 0, "Đang kiểm tra đường dẫn chứng thực ....", ProgressStatus.None, null });


                try
                {
                    // Builds a certificate from the embedded PEM text through
                    // CACertInfo.GetRawData. It is added to the current user's Root store only if
                    // no certificate there has the same thumbprint.
                    X509Certificate2 caCert = new X509Certificate2(CACertInfo.GetRawData("-----BEGIN CERTIFICATE-----MIID+DCCAuCgAwIBAgIJAP8wOuTpCsHtMA0GCSqGSIb3DQEBBQUAMGsxCzAJBgNVBAYTAlZOMR0wGwYDVQQKDBRCYW4gQ28geWV1IENoaW5oIHBodTE9MDsGA1UEAww0Q28gcXVhbiBjaHVuZyB0aHVjIHNvIGNodXllbiBkdW5nIENoaW5oIHBodSAoUm9vdENBKTAeFw0xMDAzMTAwNTQ1NTdaFw0zMDAzMDUwNTQ1NTdaMGsxCzAJBgNVBAYTAlZOMR0wGwYDVQQKDBRCYW4gQ28geWV1IENoaW5oIHBodTE9MDsGA1UEAww0Q28gcXVhbiBjaHVuZyB0aHVjIHNvIGNodXllbiBkdW5nIENoaW5oIHBodSAoUm9vdENBKTCCASIwDQYJKoZIhvcNAQEBBQADggEPADCCAQoCggEBANrzvexkvgul4dRUnV6GMcvLdenKrrzYnVpzIp78ijBMqWcG+cu+AJS2GbqYdbsO6JnaNLSxuxpM7Uejiwi2QBTe2NXIy4TtkadbIjPlQHUIetTYeLTESUw0vOEuwtAM2PVmoSpdEPFw4o06E3/MCtiM0fSRuyyXM8uu0EyYqUowFJbEDERqqlPeU0okutsgzUFtZkG/TM6WE97FMbA4KC5stxG8SHCe4YFNrQIaM8Ozemd11MIJaSHSvrv+EWR1TDeg02U18qB3aiaamSX2M7B3JMKedOoBo1UQkLc/ePqG2kKHVbc2p1mePX5n1etCpM6+RUjpzvdkcihxxAUjJAcCAwEAAaOBnjCBmzAPBgNVHRMBAf8EBTADAQH/MB0GA1UdDgQWBBTZFxtRoxe3nvwt22H6eQD/WHSdXDAfBgNVHSMEGDAWgBTZFxtRoxe3nvwt22H6eQD/WHSdXDAOBgNVHQ8BAf8EBAMCAQYwOAYDVR0fBDEwLzAtoCugKYYnaHR0cDovL2NhLmdvdi52bi9wa2kvcHViL2NybC9yb290Y2EuY3JsMA0GCSqGSIb3DQEBBQUAA4IBAQAbivpvhtC3w/9gWAh34UovGuSUwFDQOcmUTExhhJiADI18E49WBTeN1iC7oZhb1aFRQzW9e6NNgkSrCy5pik1gkdOtgB+qx2b3s9CCj8VNywlADH9ziMmXPgyJLv0n9TqBj7yTWT85Yc49er0nsDdvxSBqlJiiu/SGD6ZMda/mztJnkrteTAka2zw2i46rcwTSURjyYEJfpj/joxEcCqAubXwIdteNWjMhz07MrPXDa7OGdn7ppLpZEIHmSCZR+ULILtrd3cTDAzRlIP9bNzg1wc0bf4IY9ErVFZAPlnx6wxxIIOWp+JBRpf1TiKu73Q990Pmcpk92bAk68y20xRIl-----END CERTIFICATE-----"));
                    bool certExists = false;
                    //Check ROOT CERT
                    X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                    // ReadWrite is needed for the Add call below.
                    store.Open(OpenFlags.MaxAllowed | OpenFlags.ReadWrite);
                    X509Certificate2Enumerator enume = store.Certificates.GetEnumerator();
                    while (enume.MoveNext())
                    {
                        // Ordinal comparison works because both values come from
                        // X509Certificate2.Thumbprint and share its uppercase hex form.
                        if (enume.Current.Thumbprint.Equals(caCert.Thumbprint))
                        {
                            certExists = true;
                            break;
                        }
                    }
                    if (!certExists)
                    {
                        store.Add(caCert);
                    }
                    store.Close();
                    // A second embedded certificate goes through the same lookup-and-add steps,
                    // this time in the current user's intermediate CA store.
                    caCert = new X509Certificate2(CACertInfo.GetRawData("-----BEGIN CERTIFICATE-----MIIFLTCCBBWgAwIBAgIBBDANBgkqhkiG9w0BAQUFADBrMQswCQYDVQQGEwJWTjEdMBsGA1UECgwUQmFuIENvIHlldSBDaGluaCBwaHUxPTA7BgNVBAMMNENvIHF1YW4gY2h1bmcgdGh1YyBzbyBjaHV5ZW4gZHVuZyBDaGluaCBwaHUgKFJvb3RDQSkwHhcNMTAwMzI1MDYzMzMyWhcNMzAwMzA0MDYzMzMyWjBWMQswCQYDVQQGEwJWTjEdMBsGA1UECgwUQmFuIENvIHlldSBDaGluaCBwaHUxKDAmBgNVBAMMH0NvIHF1YW4gY2h1bmcgdGh1YyBzbyBDaGluaCBwaHUwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCb1ZhIdeCtuCr/bmPzxv7y9DSnX7V8yhY8sSJPKHnnbrBMn6WUBVnESGZpqZP4AX05HqwUi07sSjjN30ehjzKBK56QIYjTsJF33RvMRAwG1C+nwLlRVki/KXC7RJSLwq7C6LUxvpgoIR3UgDLycW0haoroSNPL2apLrkQ1r2I54wOrwUzTRboclXMrWu/1QsdCMnWMn0zZ9hoWQyhMGzuiUfByBl8tk/j8esazpQOondLoSb7ISF5bIj0Utk7r2yMPjCf9nmVvUGZf8b9JymPuFi3bzQIcQunVTKfVAwyhfL2+OdOKGsPRt3SJTXEKsQ/7/IZFhZoPH+A4dnb4YH+bAgMBAAGjggHvMIIB6zAPBgNVHRMBAf8EBTADAQH/MAsGA1UdDwQEAwIBBjAjBglghkgBhvhCAQ0EFhYUU3ViIENBIGlzc3VlZCBieSBHQ0EwHQYDVR0OBBYEFAUxQN40vrOPwNtuxUMOPhL3Y8YcMIGdBgNVHSMEgZUwgZKAFNkXG1GjF7ee/C3bYfp5AP9YdJ1coW+kbTBrMQswCQYDVQQGEwJWTjEdMBsGA1UECgwUQmFuIENvIHlldSBDaGluaCBwaHUxPTA7BgNVBAMMNENvIHF1YW4gY2h1bmcgdGh1YyBzbyBjaHV5ZW4gZHVuZyBDaGluaCBwaHUgKFJvb3RDQSmCCQD/MDrk6QrB7TAJBgNVHRIEAjAAMDYGCWCGSAGG+EIBBAQpFidodHRwOi8vY2EuZ292LnZuL3BraS9wdWIvY3JsL3Jvb3RjYS5jcmwwNgYJYIZIAYb4QgEDBCkWJ2h0dHA6Ly9jYS5nb3Yudm4vcGtpL3B1Yi9jcmwvcm9vdGNhLmNybDAyBggrBgEFBQcBAQQmMCQwIgYIKwYBBQUHMAGGFmh0dHA6Ly9vY3NwLmNhLmdvdi52bi8wOAYDVR0fBDEwLzAtoCugKYYnaHR0cDovL2NhLmdvdi52bi9wa2kvcHViL2NybC9yb290Y2EuY3JsMA0GCSqGSIb3DQEBBQUAA4IBAQDCWUg7edxf4O0Grzj+UI9+o5NXVPkjlk/5+nCOWD94LFTqK3FbGUR+MrJNrV6OGgs9eik4CZhTCkOvHQ7SMbl6MkELW18caXyFuztX+F73kciQZaZFld9XVus1BIXt3nu/EF1FMorw4qNRoDqUc0Wnc7/D/cEth2yhOAWOAhzlVfhASXmqDL5abtDWE5JU5QLRqamls/P0pmQ27eN8WTGIO+HbWN3fFZRO2iYD2qHnjuqERA7UfteqloAMJr/oa+DTeaULZGANXvPIkd22R1JU9aDgARCmVRv9vvJ4uMTctgnJVRJEDzVu+L/HUDVly78LBQpLfQ7l+SHK1Xsr/rbI-----END CERTIFICATE-----"));
                    // Must be reset here: a match found in the Root store would otherwise skip
                    // adding this certificate.
                    certExists = false;
                    store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.MaxAllowed | OpenFlags.ReadWrite);
                    enume = store.Certificates.GetEnumerator();
                    while (enume.MoveNext())
                    {
                        if (enume.Current.Thumbprint.Equals(caCert.Thumbprint))
                        {
                            certExists = true;
                            break;
                        }
                    }
                    if (!certExists)
                    {
                        store.Add(caCert);
                    }
                    store.Close();
                }
                catch
                {
                    // Any failure to parse, open or add a certificate cancels the install. The
                    // folder holding the downloaded package is deleted, and the return skips
                    // signature checks and msiexec.
                    errorTitle = "Lỗi cài đặt cập nhật mới.";
                    errorEx = new Exception("Không thể cài đặt đường dẫn chứng thực.");
                    ShowFrame(Frame.Error);
                    RemoveTempDirectory();
                    return;
                }


                // Verification and installation run inside a synchronous Invoke on the UI thread.
                // The worker waits here, and the window does not process messages until msiexec
                // exits.
                this.Invoke((MethodInvoker)(() =>
                {

                    // Only a Success result from the system's Authenticode check allows
                    // installation; every other result goes to the else branch, which deletes the
                    // package.
                    WinVerifyTrustResult result = WinTrust.WinVerifyTrust(downloader.DownloadingTo);
                    if (result == WinVerifyTrustResult.Success)
                    {
                        try
                        {
                            // Loading a signed file into X509Certificate2 yields its signer
                            // certificate, whose thumbprint is matched below.
                            X509Certificate2 cert = new X509Certificate2(downloader.DownloadingTo);
                            bool signChecking = false;
                            // The file passes if its signer thumbprint equals any one entry,
                            // ignoring case; the loop stops at the first match.
                            for (int i = 0; i < CERT_THUMBPRINTS.Length; i++)
                            {
                                if (CERT_THUMBPRINTS[i].Equals(cert.Thumbprint, System.StringComparison.InvariantCultureIgnoreCase))
                                {
                                    signChecking = true;
                                    break;
                                }
                            }
                            if (!signChecking)
                            {
                                // The catch below turns this into the Error frame with this
                                // message.
                                throw new Exception("Nguồn cập nhật không xác thực.");
                            }
                            Process p = new Process();
                            // The log file sits in the Update folder, beside the version folder
                            // rather than inside it, so it remains after RemoveTempDirectory.
                            string logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VELTARA\\Pdf\\Update\\install.log");
                            var startInfo = new ProcessStartInfo();
                            startInfo.FileName = "msiexec.exe";
                            // /i installs the quoted package path, /quiet and /qn suppress
                            // installer UI, /norestart prevents a reboot, and /log writes to the
                            // quoted log path.
                            startInfo.Arguments = string.Format("/i \"{0}\" /quiet /qn /norestart /log \"{1}\"", downloader.DownloadingTo, logDir);
                            // The runas verb only takes effect with shell execute. It asks for
                            // elevation when the user is not an administrator, and declining makes
                            // Start throw, which reaches the catch.
                            startInfo.UseShellExecute = true;
                            if (!VistaTools.IsUserAnAdmin())
                            {
                                startInfo.Verb = "runas";
                            }
                            p.StartInfo = startInfo;
                            p.Start();
                            // Waits for msiexec to finish. Exit code 0 shows success; any other
                            // code is formatted into the error text.
                            p.WaitForExit();
                            if (p.ExitCode == 0)
                            {
                                ShowFrame(Frame.UpdatedSuccessfully);
                                RemoveTempDirectory();
                            }
                            else
                            {
                                errorTitle = "Lỗi cài đặt cập nhật mới.";
                                errorEx = new Exception(string.Format("Cài đặt cập nhật lỗi {0}.", p.ExitCode));
                                ShowFrame(Frame.Error);
                                RemoveTempDirectory();
                            }


                        }
                        catch (Exception ex)
                        {
                            errorTitle = "Lỗi cài đặt cập nhật mới.";
                            errorEx = ex;
                            ShowFrame(Frame.Error);

                        }
                    }
                    else
                    {
                        errorTitle = "Lỗi cài đặt cập nhật mới.";
                        errorEx = new Exception("Nguồn cập nhật không xác thực.");
                        ShowFrame(Frame.Error);
                        RemoveTempDirectory();

                    }


                }));

            }
            catch (Exception ex)
            {
                // Covers download failures and anything else thrown before the Invoke, such as a
                // null updateInfo.
                errorTitle = "Lỗi tải bộ cài đặt cập nhật.";
                errorEx = ex;
                ShowFrame(Frame.Error);
                RemoveTempDirectory();
            }
        }

        /// <summary>
        /// Same unpacking as bw_DoCheckChanged, for the install phase's progress reports.
        /// </summary>
        private void bw_InstallChanged(object sender, ProgressChangedEventArgs e)
        {
            object[] args = (object[])e.UserState;
            int percentDone = (int)args[0];
            string message = (string)args[1];
            ProgressStatus status = (ProgressStatus)args[2];
            object payload = (object)args[3];
            ShowProgress(percentDone, message, status, payload);
        }

        /// <summary>
        /// Only detaches handlers so that bw can run another phase. The final frame was already set
        /// inside bw_InstallUpdate.
        /// </summary>
        private void bw_DoInstallCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bw.DoWork -= bw_InstallUpdate;
            bw.ProgressChanged -= bw_InstallChanged;
            bw.RunWorkerCompleted -= bw_DoInstallCompleted;
        }
        /// <summary>
        /// Requires updateInfo from a finished check and an idle bw.
        /// </summary>
        private void InstallUpdate()
        {
            bw.DoWork += bw_InstallUpdate;
            bw.ProgressChanged += bw_InstallChanged;
            bw.RunWorkerCompleted += bw_DoInstallCompleted;
            bw.RunWorkerAsync();
        }
        #endregion

        #region "Network Proxy"

        /// <summary>
        /// Sets the static FileDownloader.CustomProxy, so it affects every downloader created
        /// afterwards. When the proxy is off or the address is empty, CustomProxy is left
        /// unchanged.
        /// </summary>
        private void ConfigureProxySettings()
        {
            if (config != null && config.UsedProxy && !string.IsNullOrEmpty(config.PxAddress))
            {
                FileDownloader.CustomProxy = new WebProxy(config.PxAddress, config.PxPort);
                // Explicit credentials are used only when authentication is on and both name and
                // password are non-empty. For example, UsePxAuth true with an empty password falls
                // back to the current user's default network credentials.
                if (config.UsePxAuth && !string.IsNullOrEmpty(config.PxUsername) && !string.IsNullOrEmpty(config.PxPassword))
                {
                    FileDownloader.CustomProxy.Credentials = new NetworkCredential(config.PxUsername, config.PxPassword, string.Empty);
                }
                else
                {
                    FileDownloader.CustomProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
        }

        #endregion

        #region "Main Process"
        /// <summary>
        /// Install folder of the program. GetClientInfo reads the main executable's version from
        /// here, and btnUpdate_Click closes executables found under it. When it is empty,
        /// GetClientInfo falls back to the registry.
        /// </summary>
        public string BaseDirectory;

        /// <summary>
        /// Points to the current phase's folder; RemoveTempDirectory deletes whatever this holds at
        /// the time of the call.
        /// </summary>
        private string tempDirectory;
        /// <summary>
        /// Read by the Error frame together with errorEx, so callers assign both before
        /// ShowFrame(Frame.Error).
        /// </summary>
        private string errorTitle;
        private Exception errorEx;
        /// <summary>
        /// Records the last frame ShowFrame displayed.
        /// </summary>
        private Frame frameOn;

        /// <summary>
        /// Directory.Exists is false for a null or missing path, so the method returns early.
        /// Recursive delete errors, such as a locked file, are swallowed so that cleanup never
        /// turns a result into an error.
        /// </summary>
        private void RemoveTempDirectory()
        {
            if (!Directory.Exists(tempDirectory))
            {
                return;
            }
            try
            {
                Directory.Delete(tempDirectory, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches the downloader's Downloading event and marshals onto the UI thread. For example,
        /// (50, "", None, null) moves the bar to half and leaves the text unchanged. A non-None
        /// status writes the message to lbTitle on the info panel instead of lbStatus.
        /// </summary>
        private void ShowProgress(int percentDone, string message, ProgressStatus status, object payload)
        {
            this.Invoke((MethodInvoker)(() =>
            {

                if (percentDone > -1 && percentDone < 101)
                {
                    pBar.Value = percentDone;
                }
                if (status == ProgressStatus.None)
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        lbStatus.Text = message;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        lbTitle.Text = message;
                    }
                }

            }));
        }

        /// <summary>
        /// Runs the same check synchronously on the calling thread, without setting a result for a
        /// completed handler.
        /// </summary>
        private void StartCheckForUpdate(bool visible)
        {
            try
            {
                ShowFrame(Frame.Checking);
                if (visible)
                {
                    this.Visible = true;
                    this.TopMost = true;
                    this.TopMost = false;
                }
                clientInfo = GetClientInfo();
                tempDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VELTARA\\Pdf\\Update\\w" + DateTime.Now.ToString("sff"));
                Directory.CreateDirectory(tempDirectory);
                if (downloader != null)
                {
                    downloader.Downloading -= ShowProgress;
                }
                downloader = new FileDownloader(clientInfo.UpdateUrls, tempDirectory);
                downloader.Downloading += ShowProgress;
                downloader.DownloadSync();
                updateInfo = GetUpdateInfo(downloader.DownloadingTo);
                RemoveTempDirectory();

                if (VersionTools.Compare(updateInfo.Version, clientInfo.Version) > 0)
                {
                    ShowFrame(Frame.UpdateInfo);
                }
                else
                {
                    ShowFrame(Frame.AlreadyUpToDate);
                }
            }
            catch (Exception ex)
            {
                // An empty title leaves only the exception message visible in lbDetails.
                errorTitle = "";
                errorEx = ex;
                ShowFrame(Frame.Error);
            }
        }



        /// <summary>
        /// Installs with the single CERT_THUMBPRINT and writes the log inside tempDirectory, so the
        /// log is deleted with it. A nonzero exit code leaves the current frame unchanged.
        /// </summary>
        private void ApplyUpdate(string fileName)
        {
            WinVerifyTrustResult result = WinTrust.WinVerifyTrust(fileName);
            if (result == WinVerifyTrustResult.Success)
            {
                try
                {
                    X509Certificate2 cert = new X509Certificate2(fileName);
                    Console.WriteLine(cert.Thumbprint);
                    if (!CERT_THUMBPRINT.Equals(cert.Thumbprint, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw new Exception("Untrusted provider");
                    }
                    Process p = new Process();
                    string logDir = Path.Combine(tempDirectory, "install.log");
                    var startInfo = new ProcessStartInfo();
                    startInfo.FileName = "msiexec.exe";
                    startInfo.Arguments = string.Format("/i \"{0}\" /quiet /qn /norestart /log {1}", downloader.DownloadingTo, logDir);
                    startInfo.UseShellExecute = true;
                    if (!VistaTools.IsUserAnAdmin())
                    {
                        startInfo.Verb = "runas";
                    }
                    p.StartInfo = startInfo;
                    p.Start();
                    p.WaitForExit();
                    if (p.ExitCode == 0)
                    {
                        ShowFrame(Frame.UpdatedSuccessfully);
                        RemoveTempDirectory();
                    }

                }
                catch (Exception ex)
                {
                    errorTitle = "Installing new update failed";
                    errorEx = ex;
                    ShowFrame(Frame.Error);

                }

            }
            else
            {
                errorTitle = "Setup failed.";
                errorEx = new Exception("Setup file invalid.");
                ShowFrame(Frame.Error);

            }
        }

        /// <summary>
        /// Applies one frame's label text, panel visibility, buttons and icon on the UI thread.
        /// Each frame moves pnlInfo to pnlProgress's position; the designer places it at x 498,
        /// outside the 465-wide client area, so both panels share one spot.
        /// </summary>
        private void ShowFrame(Frame frame)
        {
            this.Invoke((MethodInvoker)(() =>
            {
                Application.DoEvents();
                switch (frame)
                {
                    case Frame.Checking:
                        this.frameOn = Frame.Checking;
                        lbStatus.Text = "Kiểm tra thông tin cập nhật....";
                        btnClose.Visible = true;
                        btnUpdate.Visible = false;
                        pnlProgress.Visible = true;
                        pnlInfo.Visible = false;
                        pnlInfo.Location = pnlProgress.Location;
                        pBar.Value = 0;
                        break;


                    case Frame.DownloadingSetup:
                        this.frameOn = Frame.DownloadingSetup;
                        lbStatus.Text = "Đang tải cập nhật mới...";
                        btnClose.Visible = true;
                        btnUpdate.Visible = true;
                        // The button is shown but disabled so a second install cannot start while
                        // downloading. InstallUpdates does not touch Enabled, so it stays disabled
                        // there.
                        btnUpdate.Enabled = false;
                        pnlProgress.Visible = true;
                        pnlInfo.Visible = false;
                        pnlInfo.Location = pnlProgress.Location;
                        pBar.Value = 0;
                        break;
                    case Frame.InstallUpdates:
                        this.frameOn = Frame.InstallUpdates;
                        lbStatus.Text = "Đang cài đặt cập nhật mới...";
                        btnClose.Visible = true;
                        btnUpdate.Visible = true;
                        pnlProgress.Visible = true;
                        pnlInfo.Visible = false;
                        pnlInfo.Location = pnlProgress.Location;
                        pBar.Value = 0;
                        break;
                    case Frame.UpdatedSuccessfully:
                        this.frameOn = Frame.UpdatedSuccessfully;
                        lbTitle.Text = "Cập nhật phiên bản mới thành công.";
                        // Reads updateInfo.Version, so this frame needs a completed check.
                        lbDetails.Text = "Phiên bản hiện tại " + updateInfo.Version;
                        pnlProgress.Visible = false;
                        pnlInfo.Visible = true;
                        pnlInfo.Location = pnlProgress.Location;
                        btnUpdate.Visible = false;
                        btnClose.Visible = true;
                        picStatus.Image = Properties.Resources.ok48;
                        break;
                    case Frame.AlreadyUpToDate:
                        this.frameOn = Frame.AlreadyUpToDate;
                        lbTitle.Text = "Bạn đang sử dụng phiên bản mới nhất.";
                        // Also reads updateInfo.Version; if updateInfo is null, this throws inside
                        // the Invoke.
                        lbDetails.Text = "Phiên bản hiện tại " + updateInfo.Version;
                        pnlProgress.Visible = false;
                        pnlInfo.Visible = true;
                        pnlInfo.Location = pnlProgress.Location;
                        btnUpdate.Visible = false;
                        btnClose.Visible = true;
                        picStatus.Image = Properties.Resources.ok48;
                        break;
                    case Frame.UpdateInfo:
                        this.frameOn = Frame.UpdateInfo;
                        lbTitle.Text = "Đã có cập nhật mới.";
                        lbDetails.Text = "Hãy cập nhật ngay để sử dụng phiên bản mới nhất!";
                        pnlProgress.Visible = false;
                        pnlInfo.Visible = true;
                        pnlInfo.Location = pnlProgress.Location;
                        btnUpdate.Visible = true;
                        btnClose.Visible = true;
                        picStatus.Image = Properties.Resources.info48;
                        break;
                    case Frame.Error:
                        this.frameOn = Frame.Error;
                        lbTitle.Text = errorTitle;
                        // A null errorEx would throw here, which is why every caller assigns it
                        // first.
                        lbDetails.Text = errorEx.Message;
                        pnlProgress.Visible = false;
                        pnlInfo.Visible = true;
                        pnlInfo.Location = pnlProgress.Location;
                        btnUpdate.Visible = false;
                        btnClose.Visible = true;
                        picStatus.Image = Properties.Resources.error48;
                        break;
                    default: break;
                }
            }));
        }

        /// <summary>
        /// Tries the main executable in BaseDirectory first and falls back to the program's value
        /// in the machine-wide Run key. Any failure, including a missing file, becomes one generic
        /// "version not found" exception.
        /// </summary>
        private ClientInfo GetClientInfo()
        {
            ClientInfo info = new ClientInfo();
            try
            {
                if (!string.IsNullOrEmpty(BaseDirectory))
                {
                    try
                    {
                        var assembly = Path.Combine(BaseDirectory, "vSignPdf.exe");
                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly);
                        info.Version = fvi.FileVersion;
                        info.UpdateUrls = new List<string>();
                        info.UpdateUrls.AddRange(URLS_VERSION_INFO);
                        return info;

                    }
                    catch (Exception)
                    {


                    }
                }

                // The Run value is passed unchanged to GetVersionInfo as a file path, so it must
                // be a bare path for the lookup to succeed.
                using (XRegistry reg = new XRegistry(@"Software\Microsoft\Windows\CurrentVersion\Run", Registry.LocalMachine))
                {

                    object path = reg.Read("vSignPdf");
                    if (path != null)
                    {
                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(path.ToString());
                        info.Version = fvi.FileVersion;
                        info.UpdateUrls = new List<string>();
                        info.UpdateUrls.AddRange(URLS_VERSION_INFO);
                    }
                    else
                    {
                        throw new Exception("Không tìm thấy thông tin phiên bản hiện tại.");
                    }
                }
                return info;
            }
            catch (Exception)
            {
                throw new Exception("Không tìm thấy thông tin phiên bản hiện tại.");
            }

        }

        /// <summary>
        /// Deserializes the downloaded file into ClientInfo, turning read or parse errors into one
        /// generic exception. An empty file yields null without throwing; the caller's next access
        /// to updateInfo.Version then fails and lands in its catch.
        /// </summary>
        private ClientInfo GetUpdateInfo(string remoteFile)
        {
            try
            {
                ClientInfo rs = JsonConvert.DeserializeObject<ClientInfo>(File.ReadAllText(remoteFile));
                return rs;
            }
            catch
            {
                throw new Exception("Không tìm thấy thông tin phiên bản cập nhật.");
            }
        }


        #endregion

        #region "PROCESS CLOSING"
        /// <summary>
        /// Stops running copies of every .exe under the folder, searched recursively. Matching by
        /// MainModule path, ignoring case, leaves same-named programs elsewhere alone. Windowless
        /// processes are killed; windowed ones are asked to close without waiting. Errors for a
        /// single process, such as denied module access, and for a missing or null folder are
        /// swallowed.
        /// </summary>
        private static void ClosingProcessesNeeded(string ProgramDirectory)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(ProgramDirectory);
                var fileInfos = new List<FileInfo>(directoryInfo.GetFiles("*.exe", SearchOption.AllDirectories));
                foreach (var fileInfo in fileInfos)
                {
                    // Strips the extension to get the process name; for example, "app.exe" becomes
                    // "app".
                    foreach (var process in Process.GetProcessesByName(fileInfo.Name.Replace(fileInfo.Extension, "")))
                    {
                        try
                        {
                            if (process.MainModule != null && string.Equals(process.MainModule.FileName, fileInfo.FullName, StringComparison.OrdinalIgnoreCase))
                            {
                                if (process.MainWindowHandle == IntPtr.Zero)
                                {
                                    process.Kill();
                                }
                                else
                                {
                                    process.CloseMainWindow();
                                }
                            }
                        }
                        catch
                        {

                        }
                    }

                }
            }
            catch
            {

            }
        }
        #endregion

        #region "CONSTRUCTOR"
        /// <summary>
        /// Order matters: progress reporting must be enabled before any ReportProgress call, the
        /// proxy before the first downloader, and SilentCheck before CheckForUpdate reads it.
        /// </summary>
        public frmMain(bool silent)
        {
            InitializeComponent();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            config = new Configuration.Configuration();
            ConfigureProxySettings();
            Application.DoEvents();
            SilentCheck = silent;
            this.CreateHandle(); // ShowFrame's Invoke needs a handle while a silent check keeps the window hidden
            CheckForUpdate();
        }

        public int ReturnCode;
        #endregion

        #region "BUTTONS"
        /// <summary>
        /// Close raises FormClosing, which cancels any download in progress.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Closes the program's running executables first, so the installer is not blocked by files
        /// in use.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            ClosingProcessesNeeded(BaseDirectory);
            InstallUpdate();
        }
        /// <summary>
        /// Cancels the active download; errors are ignored so that closing is never blocked.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (downloader != null)
                {
                    downloader.CancelSync();
                }
            }
            catch
            {

            }
        }
        #endregion
    }
}
