/*
 * Verifies one signature field of a PDF on a BackgroundWorker thread and reports the outcome in
 * three stages: document integrity and coverage, the signing certificate, and the timestamp.
 * StartVerification attaches the worker handlers and starts Verify. Verify fills a fresh result
 * and raises a DocumentEventArgs when each stage starts and a PageEventArgs with that stage's
 * flags and message when it ends, tagging the stages None, Rotate90 and Rotate180. The stage flags
 * are OR-ed into status. Progress is passed to ProgressChanged subscribers, and on completion the
 * handlers are detached and WorkCompleted is raised, after which Result and Status hold the final
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using iTextSharp.text.pdf.security;
using System.ComponentModel;
using System.IO;
using System.Net;
using iTextSharp.text.pdf;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using VELTARA.PdfViewer;
using VELTARA.Pki;

namespace App.ErrorLogging
{
    /// <summary>
    /// Holds the inputs and outcome of one verification run; the worker is created once and reused,
    /// so another run can start once the previous one has completed.
    /// </summary>
    class SignatureVerifier
    {
        /// <summary>
        /// Backing delegate for ProgressChanged, updated without locks by the accessors and invoked
        /// by Worker_ProgressChanged.
        /// </summary>
        private ProgressChangedEventHandler progressChanged;
        private RunWorkerCompletedEventHandler workCompleted;
        private BackgroundWorker worker;
        private string filePath;
        private string fieldName;
        /// <summary>
        /// Replaced by a new PageSnapshot at the start of every Verify call and written on the
        /// worker thread, so it is only complete once WorkCompleted fires.
        /// </summary>
        private PageSnapshot result;
        private Boolean onlineCheckingAllowed;
        private String[] additionalCrls;
        private WebProxy proxy;
        /// <summary>
        /// Accumulates stage flags with |=; an exception that escapes the stages overwrites it with
        /// Option13 alone.
        /// </summary>
        private PageOptions status;
        public SignatureVerifier(string filePath, string fieldName)
        {
            this.filePath = filePath;
            this.fieldName = fieldName;
            // The handlers are not attached here but in StartVerification, so that each run
            // subscribes them once and completion can detach them again.
            worker = new BackgroundWorker();
            // Must be true, because Verify reports every stage through ReportProgress, which
            // BackgroundWorker rejects otherwise.
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
        }

        public event ProgressChangedEventHandler ProgressChanged
        {
            add
            {
                // Compare-and-swap loop: it builds the combined delegate from the value just read
                // and installs it only if the field still holds that value, retrying with the
                // newer value otherwise, so two threads subscribing at once cannot drop each
                // other's handler.
                ProgressChangedEventHandler _original, _prev;
                _prev = this.progressChanged;
                do
                {
                    _original = _prev;
                    ProgressChangedEventHandler _new = (ProgressChangedEventHandler)Delegate.Combine(_original, value);
                    _prev = System.Threading.Interlocked.CompareExchange(ref this.progressChanged, _new, _original);
                } while (_prev != _original);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the list unchanged.
                ProgressChangedEventHandler _original, _prev;
                _prev = this.progressChanged;
                do
                {
                    _original = _prev;
                    ProgressChangedEventHandler _new = (ProgressChangedEventHandler)Delegate.Remove(_original, value);
                    _prev = System.Threading.Interlocked.CompareExchange(ref this.progressChanged, _new, _original);
                } while (_prev != _original);
            }
        }

        /// <summary>
        /// Uses the same lock-free add/remove pattern as ProgressChanged, for the completion event.
        /// </summary>
        public event RunWorkerCompletedEventHandler WorkCompleted
        {
            add
            {
                RunWorkerCompletedEventHandler _original, _prev;
                _prev = this.workCompleted;
                do
                {
                    _original = _prev;
                    RunWorkerCompletedEventHandler _new = (RunWorkerCompletedEventHandler)Delegate.Combine(_original, value);
                    _prev = System.Threading.Interlocked.CompareExchange(ref this.workCompleted, _new, _original);
                } while (_prev != _original);
            }
            remove
            {
                RunWorkerCompletedEventHandler _original, _prev;
                _prev = this.workCompleted;
                do
                {
                    _original = _prev;
                    RunWorkerCompletedEventHandler _new = (RunWorkerCompletedEventHandler)Delegate.Remove(_original, value);
                    _prev = System.Threading.Interlocked.CompareExchange(ref this.workCompleted, _new, _original);
                } while (_prev != _original);
            }
        }

        /// <summary>
        /// Copied onto both the signer and the timestamp certificate checkers when Verify runs, so
        /// it must be set before StartVerification.
        /// </summary>
        public Boolean OnlineCheckingAllowed
        {
            get { return onlineCheckingAllowed; }
            set { onlineCheckingAllowed = value; }
        }

        /// <summary>
        /// Passed unchanged to both certificate checkers as extra revocation lists.
        /// </summary>
        public String[] AdditionalCrls
        {
            get { return additionalCrls; }
            set { additionalCrls = value; }
        }

        public PageSnapshot Result
        {
            get { return result; }
        }

        public PageOptions Status
        {
            get { return status; }
        }

        public WebProxy Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        /// <summary>
        /// Verify reads this field several times during a run, so changing it should wait until
        /// WorkCompleted.
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        /// <summary>
        /// Counts the lines of a revision stream that start with '%' and whose text begins with a
        /// prefix read from the embedded resources; a stream with no such line gives 0.
        /// </summary>
        private int CountRevisionMarkers(Stream stream)
        {
            PRTokeniser tokeniser = new PRTokeniser(new RandomAccessFileOrArray(stream));
            int count = 0;
            try
            {
                tokeniser.Seek(0);
                // Each line is read into this five-byte buffer, so the prefix comparison sees at
                // most its first five bytes.
                byte[] buffer = new byte[5];
                while (true)
                {
                    long pos = tokeniser.FilePointer;
                    if (!tokeniser.ReadLineSegment(buffer, true))
                        break;
                    if (buffer[0] == '%')
                    {
                        if (PdfEncodings.ConvertToString(buffer, null).StartsWith(EmbeddedResources.ReadPackedString(7408)))
                        {
                            count++;

                            // After a match, the tokeniser returns to the start of the line and
                            // reads one token so that scanning continues past the marker.
                            tokeniser.Seek(pos);
                            tokeniser.NextToken();
                            pos = tokeniser.FilePointer;
                        }
                    }
                }
            }
            finally
            {
                // Closing the tokeniser releases its reader over the stream; the caller still
                // disposes the stream itself through its using block.
                tokeniser.Close();
            }
            return count;
        }

        /// <summary>
        /// Runs all three stages in order on the worker thread. Stage failures are caught and
        /// reported, and only failures outside them end in the Option13 report.
        /// </summary>
        private void Verify()
        {
            result = new PageSnapshot();
            status = PageOptions.None;
            PageOptions stepStatus = PageOptions.None;
            // Date the certificates are checked against: the signing date by default, replaced by
            // the timestamp date when a token exists.
            DateTime checkDate = DateTime.MinValue;
            PdfReader reader = null;
            bool coversWholeDocument = false;
            List<int> markerCounts = new List<int>();
            try
            {
                reader = new PdfReader(filePath);
                AcroFields fields = reader.AcroFields;
                List<string> signatureNames = fields.GetSignatureNames();
                result.Name = fieldName;
                PdfPKCS7 pkcs7 = null;
                TimeStampToken timeStampToken;
                string message = null;

                //report progress
                worker.ReportProgress(0, new DocumentEventArgs(PageRotation.None));

                // Uses the field's first widget; an unknown field name or one without a position
                // makes this throw, which ends in the outer catch with Option13.
                AcroFields.FieldPosition position = fields.GetFieldPositions(fieldName)[0];
                // Float coordinates are truncated by the int casts, for example a Left of 72.6
                // becomes 72; Top is used as the rectangle's Y.
                result.Bounds = new System.Drawing.Rectangle(((int)position.position.Left),
                    ((int)position.position.Top), ((int)position.position.Width), ((int)position.position.Height));
                result.PageNumber = position.page;

                // Whether this field's signature covers the whole file; later this decides between
                // a passed stage 1 and Option11.
                result.IsSelected = fields.SignatureCoversWholeDocument(fieldName);
                pkcs7 = fields.VerifySignature(fieldName);

                // The flag is taken from IsTsp, that is, whether the signature is a document
                // timestamp rather than a signer's signature.
                result.IsVisible = pkcs7.IsTsp;
                result.CreatedAt = pkcs7.SignDate;
                checkDate = result.CreatedAt;
                // DER encoding of the signing certificate, rebuilt into an X509Certificate2 for
                // the stage 2 check.
                result.Thumbnail = pkcs7.SigningCertificate.GetEncoded();

                timeStampToken = pkcs7.TimeStampToken;
                if (timeStampToken != null)
                {
                    // The token's time is converted to local time and becomes the check date for
                    // both certificate checks.
                    result.ModifiedAt = pkcs7.TimeStampDate.ToLocalTime();
                    checkDate = result.ModifiedAt;
                }

                // A failed digest or signature check marks stage 1 as Option2, and the revision
                // walk below is skipped.
                if (!pkcs7.Verify())
                {
                    stepStatus = PageOptions.Option2;
                    message = EmbeddedResources.ReadPackedString(5098);
                }
                else
                {
                    bool flag = false;
                    int i = 0;
                    // Walks every signature in the file: coverage is OR-ed across all of them, and
                    // the first revision that cannot be extracted or scanned sets flag and stops
                    // the loop.
                    for (i = 0; i < signatureNames.Count; i++)
                    {
                        string name = signatureNames[i];
                        try
                        {
                            coversWholeDocument |= fields.SignatureCoversWholeDocument(name);
                            using (Stream revision = fields.ExtractRevision(name))
                            {
                                int markerCount = CountRevisionMarkers(revision);
                                markerCounts.Add(markerCount);
                            }
                        }
                        catch (Exception)
                        {
                            flag = true;
                            break;
                        }
                    }
                    // Option2 when a revision failed or no signature covers the whole file;
                    // otherwise Option11 when a later signature does. For example, with two
                    // signatures where only the second covers the file, checking the first field
                    // gives Option11.
                    if (flag || !coversWholeDocument)
                    {
                        stepStatus = PageOptions.Option2;
                        message = EmbeddedResources.ReadPackedString(5098);
                    }
                    else if (!result.IsSelected)
                    {
                        stepStatus = PageOptions.Option11;
                        message = EmbeddedResources.ReadPackedString(7419);
                    }
                }
                // Ends stage 1; when every check passed, stepStatus is still None and message is
                // null.
                worker.ReportProgress(0, new PageEventArgs(PageRotation.None, stepStatus, message));
                status |= stepStatus;

                worker.ReportProgress(0, new DocumentEventArgs(PageRotation.Rotate90));
                message = null;
                stepStatus = PageOptions.None;
                // The checker is given the decoded signer certificate and checkDate, and OCSP
                // checking is turned off for it.
                CertChecker certChecker = new CertChecker(new X509Certificate2(result.Thumbnail), checkDate, true, false, null);
                certChecker.AdditionalCRLs = additionalCrls;
                certChecker.OnlineCheckingAllowed = onlineCheckingAllowed;
                certChecker.CheckingViaOcsp = false;
                try
                {
                    // Result codes not listed leave stepStatus at None, which reports the stage as
                    // passed. Certificate problems map to Option6, path, coverage and internal
                    // errors to Option7, and UNKNOWN to Option9.
                    switch (certChecker.Check())
                    {
                        case CertChecker.CERT_HAS_UNSUPPORTED_CRITICAL_EXTENSION:
                            stepStatus = PageOptions.Option6;
                            message = EmbeddedResources.ReadPackedString(7490);
                            break;
                        case CertChecker.CERT_EXPIRED:
                            stepStatus = PageOptions.Option6;
                            message = EmbeddedResources.ReadPackedString(7543);
                            break;
                        case CertChecker.CERT_NOT_YET_VALID:
                            stepStatus = PageOptions.Option6;
                            message = EmbeddedResources.ReadPackedString(7606);
                            break;
                        case CertChecker.CERT_ISSUER_REVOKED:
                            stepStatus = PageOptions.Option6;
                            message = EmbeddedResources.ReadPackedString(7665);
                            break;
                        case CertChecker.CERT_NOT_TRUSTED:
                            stepStatus = PageOptions.Option6;
                            message = EmbeddedResources.ReadPackedString(7724);
                            break;
                        case CertChecker.CERT_REVOKED:
                            stepStatus = PageOptions.Option6;
                            message = EmbeddedResources.ReadPackedString(7777);
                            break;
                        case CertChecker.CERT_PATH_NOT_VALID:
                            stepStatus = PageOptions.Option7;
                            message = EmbeddedResources.ReadPackedString(7844);
                            break;
                        case CertChecker.NO_REVOCATION_SERVICES_COVERED:
                            stepStatus = PageOptions.Option7;
                            message = EmbeddedResources.ReadPackedString(7915);
                            break;
                        case CertChecker.INTERNAL_ERROR:
                            stepStatus = PageOptions.Option7;
                            message = EmbeddedResources.ReadPackedString(7984);
                            break;
                        case CertChecker.NOT_COVERED:
                            stepStatus = PageOptions.Option7;
                            message = EmbeddedResources.ReadPackedString(8111);
                            break;
                        case CertChecker.UNKNOWN:
                            stepStatus = PageOptions.Option9;
                            message = EmbeddedResources.ReadPackedString(8182);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A checker exception is reported as Option7 with the exception text added to
                    // a fixed prefix, and the run continues to stage 3.
                    stepStatus = PageOptions.Option7;
                    message = EmbeddedResources.ReadPackedString(8289) + ex.Message;
                }
                worker.ReportProgress(0,
                    new PageEventArgs(PageRotation.Rotate90, stepStatus, message)
                    );
                status |= stepStatus;

                worker.ReportProgress(0, new DocumentEventArgs(PageRotation.Rotate180));
                // Stage 3 sets stepStatus before throwing on purpose, so the catch below keeps
                // that status and message instead of replacing them.
                try
                {
                    message = null;
                    stepStatus = PageOptions.None;

                    if (timeStampToken != null)
                    {
                        // Only the first signer of the timestamp token is handled, because the
                        // loop breaks after it; its certificate is found in the token's own store.
                        ICollection signers = timeStampToken.ToCmsSignedData().GetSignerInfos().GetSigners();
                        IX509Store certificates = timeStampToken.GetCertificates(EmbeddedResources.ReadPackedString(8300));
                        foreach (SignerInformation signer in signers)
                        {
                            Org.BouncyCastle.X509.X509Certificate tsaCertificate = PdfSignatureVerifier.FindSignerCertificate(signer, certificates);
                            // Keeps the encoded TSA certificate for the certificate check further
                            // down.
                            result.ImageData = tsaCertificate.GetEncoded();
                            // A TSA signature that fails to verify gives Option4 and jumps to the
                            // catch through the throw.
                            if (!signer.Verify(tsaCertificate))
                            {
                                stepStatus = PageOptions.Option4;
                                message = EmbeddedResources.ReadPackedString(5403);
                                throw new Exception();
                            }
                            break;
                        }

                        // Document timestamps skip this block. For other signatures the token's
                        // imprint must match the signature, and then the TSA certificate is
                        // checked like the signer's but mapped to Option5, Option8 and Option10.
                        if (!pkcs7.IsTsp)
                        {
                            if (!pkcs7.VerifyTimestampImprint())
                            {
                                stepStatus = PageOptions.Option4;
                                message = EmbeddedResources.ReadPackedString(5403);
                                throw new Exception(message);
                            }
                            // Built from the certificate stored by the signer loop and checked
                            // against the same checkDate as the signer certificate.
                            CertChecker tsaChecker = new CertChecker(new X509Certificate2(result.ImageData), checkDate, true, false, null);
                            tsaChecker.AdditionalCRLs = additionalCrls;
                            tsaChecker.OnlineCheckingAllowed = onlineCheckingAllowed;
                            tsaChecker.CheckingViaOcsp = false;
                            try
                            {
                                switch (tsaChecker.Check())
                                {
                                    case CertChecker.CERT_HAS_UNSUPPORTED_CRITICAL_EXTENSION:
                                        stepStatus = PageOptions.Option5;
                                        message = EmbeddedResources.ReadPackedString(7490);
                                        break;
                                    case CertChecker.CERT_EXPIRED:
                                        stepStatus = PageOptions.Option5;
                                        message = EmbeddedResources.ReadPackedString(7543);
                                        break;
                                    case CertChecker.CERT_NOT_YET_VALID:
                                        stepStatus = PageOptions.Option5;
                                        message = EmbeddedResources.ReadPackedString(7606);
                                        break;
                                    case CertChecker.CERT_ISSUER_REVOKED:
                                        stepStatus = PageOptions.Option5;
                                        message = EmbeddedResources.ReadPackedString(7665);
                                        break;
                                    case CertChecker.CERT_NOT_TRUSTED:
                                        stepStatus = PageOptions.Option5;
                                        message = EmbeddedResources.ReadPackedString(7724);
                                        break;
                                    case CertChecker.CERT_REVOKED:
                                        stepStatus = PageOptions.Option5;
                                        message = EmbeddedResources.ReadPackedString(7777);
                                        break;
                                    case CertChecker.CERT_PATH_NOT_VALID:
                                        stepStatus = PageOptions.Option8;
                                        message = EmbeddedResources.ReadPackedString(8321);
                                        break;
                                    case CertChecker.NO_REVOCATION_SERVICES_COVERED:
                                        stepStatus = PageOptions.Option8;
                                        message = EmbeddedResources.ReadPackedString(8398);
                                        break;
                                    case CertChecker.INTERNAL_ERROR:
                                        stepStatus = PageOptions.Option8;
                                        message = EmbeddedResources.ReadPackedString(8473);
                                        break;
                                    case CertChecker.NOT_COVERED:
                                        stepStatus = PageOptions.Option8;
                                        message = EmbeddedResources.ReadPackedString(8111);
                                        break;
                                    case CertChecker.UNKNOWN:
                                        stepStatus = PageOptions.Option10;
                                        message = EmbeddedResources.ReadPackedString(8607);
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                stepStatus = PageOptions.Option8;
                                message = EmbeddedResources.ReadPackedString(8289) + ex.Message;
                            }
                        }
                    }
                    else
                    {
                        // A missing timestamp is reported as Option3 after a 100 ms pause.
                        stepStatus = PageOptions.Option3;
                        message = EmbeddedResources.ReadPackedString(8761);
                        System.Threading.Thread.Sleep(100);
                    }
                }
                catch (Exception ex)
                {
                    // Keeps a status already set before a deliberate throw; only an unexpected
                    // failure is turned into Option8 with the exception text.
                    if (stepStatus == 0)
                    {
                        stepStatus = PageOptions.Option8;
                        message = EmbeddedResources.ReadPackedString(8289) + ex.Message;
                    }
                }
                // Ends stage 3; its flags join those of the earlier stages in status.
                worker.ReportProgress(0, new PageEventArgs(PageRotation.Rotate180, stepStatus, message));
                status |= stepStatus;
            }
            catch (Exception ex)
            {
                // Stages already reported stay reported, but status is reset to Option13 alone,
                // and the exception text is inserted into a format string read from the embedded
                // resources.
                status = PageOptions.Option13;
                worker.ReportProgress(0, new PageEventArgs(PageRotation.None, PageOptions.Option13, String.Format(EmbeddedResources.ReadPackedString(8824), ex.Message)));
            }
            finally
            {
                // The reader is null only when opening the file failed; otherwise it is closed on
                // every path.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so Verify must not touch UI objects directly; it only
        /// reports through the worker.
        /// </summary>
        private void Worker_DoWork(Object sender, DoWorkEventArgs e)
        {
            Verify();
        }

        /// <summary>
        /// BackgroundWorker raises this on the context of the thread that started the run, and it
        /// is passed on with this verifier as the sender.
        /// </summary>
        private void Worker_ProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
            if (progressChanged != null)
            {
                progressChanged(this, e);
            }
        }

        /// <summary>
        /// Detaching all three handlers lets the next StartVerification attach them again without
        /// duplicates; WorkCompleted is raised afterwards, when Result and Status are final.
        /// </summary>
        private void Worker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            worker.DoWork -= Worker_DoWork;
            worker.ProgressChanged -= Worker_ProgressChanged;
            worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
            if (workCompleted != null)
            {
                workCompleted(this, e);
            }
        }

        /// <summary>
        /// Calls made while a run is active or a cancellation is pending are ignored without any
        /// notice.
        /// </summary>
        public void StartVerification()
        {
            if (worker.IsBusy)
                return;
            if (worker.CancellationPending)
                return;
            worker.DoWork += Worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            // Returns at once; all results arrive only through the ProgressChanged and
            // WorkCompleted events.
            worker.RunWorkerAsync();
        }
    }
}
