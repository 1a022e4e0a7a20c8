/*
 * Checks one named signature in a PDF file on a background worker and reports each stage as a
 * progress event. StartVerification attaches the worker's handlers and runs VerifySignature off
 * the caller's thread, and OnWorkCompleted detaches them and forwards completion. VerifySignature
 * opens the file and picks either the current document or the extracted revision that the
 * signature covers. It then runs a document check, a signer-certificate check and a timestamp
 * check in that order, filling a PdfSignatureInfo and OR-ing each step's FeatureFlags into Status.
 * Revocation data from the document's DSS dictionary is given to the certificate checks only when
 * the signature is not the last one.
 */
namespace Paging
{
    using iText.Forms;
    using iText.Kernel.Pdf;
    using iText.Kernel.Pdf.Annot;
    using iText.Signatures;
    using Org.BouncyCastle.Cms;
    using Org.BouncyCastle.Ocsp;
    using Org.BouncyCastle.Tsp;
    using Org.BouncyCastle.X509;
    using Org.BouncyCastle.X509.Store;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using VELTARACrypto;

    /// <summary>
    /// Results live in fields that each run overwrites, so read SignatureInfo and Status after
    /// WorkCompleted. While a run is in progress, IsBusy makes another StartVerification call
    /// return without doing anything.
    /// </summary>
    internal class SignatureVerifier
    {
        private BackgroundWorker backgroundWorker1;
        private string filePath;
        private string signatureName;
        /// <summary>
        /// Replaced with a new object at the start of every VerifySignature run.
        /// </summary>
        private PdfSignatureInfo signatureInfo;
        private bool onlineCheckingAllowed;
        private bool ocspCheckingAllowed;
        private string[] filterNames;
        /// <summary>
        /// Starts as Valid on each run, and each step's flag is OR-ed into it. An exception that
        /// escapes the step handlers sets it to Invalid outright.
        /// </summary>
        private FeatureFlags status;
        /// <summary>
        /// First points at the opened file. For an earlier signature it then points at the document
        /// built from the extracted revision bytes, and the finally block in VerifySignature closes
        /// whichever document it holds last.
        /// </summary>
        private PdfDocument pdfDocument;
        private PdfAcroForm acroForm;
        /// <summary>
        /// DSS dictionary from the full file's catalog. It is set only when an earlier revision is
        /// checked, and it is read by GetCrlsFromDss and GetOcspsFromDss.
        /// </summary>
        private PdfDictionary dss;
        private SignatureUtil signatureUtil;
        private PdfPKCS7 pkcs7;
        /// <summary>
        /// True when the signature is the last name that SignatureUtil lists.
        /// </summary>
        private bool isLatestRevision;
        /// <summary>
        /// When not null, handed to both the signer and the TSA CertChecker through SetExtraStore.
        /// </summary>
        private X509Certificate[] extraStore;

        public SignatureVerifier(string filePath, string signatureName)
        {
            this.isLatestRevision = false;
            this.filePath = filePath;
            this.signatureName = signatureName;
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            // Progress reporting must be enabled, because BackgroundWorker throws
            // InvalidOperationException from ReportProgress otherwise, and VerifySignature calls
            // it at every step.
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
        }

        // Event for notifying that an individual validity check has occurred.
        public event ProgressChangedEventHandler ProgressChanged;

        // Event to notify that validity checks have completed.
        public event RunWorkerCompletedEventHandler WorkCompleted;

        /// <summary>
        /// Copied into each CertChecker just before Verify, so it must be set before
        /// StartVerification to affect a run.
        /// </summary>
        public bool OnlineCheckingAllowed
        {
            get { return onlineCheckingAllowed; }
            set { onlineCheckingAllowed = value; }
        }

        /// <summary>
        /// Copied to OCSPCheckingAllowed on both the signer and the TSA certificate checkers.
        /// </summary>
        public bool OcspCheckingAllowed
        {
            get { return ocspCheckingAllowed; }
            set { ocspCheckingAllowed = value; }
        }

        public string[] FilterNames
        {
            get { return filterNames; }
            set { filterNames = value; }
        }

        public PdfSignatureInfo SignatureInfo
        {
            get { return signatureInfo; }
        }

        public FeatureFlags Status
        {
            get { return status; }
        }

        public string SignatureName
        {
            get { return signatureName; }
            set { signatureName = value; }
        }

        public X509Certificate[] ExtraStore { get => extraStore; set => extraStore = value; }

        // Event handler for starting verification.
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. VerifySignature catches its own exceptions, so failures
            // arrive as progress events rather than as an error in the completion arguments.
            this.VerifySignature();
        }

        // Event handler for reporting individual verification results.
        private void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises ProgressChanged on the synchronization context captured by
            // RunWorkerAsync. Subscribers therefore get it there, with this verifier as the
            // sender.
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, e);
            }
        }

        // Event handler for reporting that verification has been completed.
        private void OnWorkCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Detaching here lets StartVerification attach the same three handlers on the next run
            // without each event firing twice.
            this.backgroundWorker1.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.OnDoWork);
            this.backgroundWorker1.ProgressChanged -= new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnWorkCompleted);

            if (this.WorkCompleted != null)
            {
                this.WorkCompleted(this, e);
            }
        }

        // Start verifying the signature of the submitted document.
        public void StartVerification()
        {
            // Returning early avoids the InvalidOperationException that RunWorkerAsync throws
            // while the worker is still running.
            if (this.backgroundWorker1.IsBusy)
            {
                return;
            }

            if (this.backgroundWorker1.CancellationPending)
            {
                return;
            }

            // Call the thread to do the actual work.
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnDoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkCompleted);
            this.backgroundWorker1.RunWorkerAsync();
        }

        private IList<X509Crl> GetCrlsFromDss()
        {
            // Returns an empty list when there is no DSS or no /CRLs array, so callers need no
            // null check. Every stream in the array is parsed as one CRL.
            IList<X509Crl> crlList = new List<X509Crl>();
            if (this.dss == null)
            {
                return crlList;
            }

            PdfArray crlArray = this.dss.GetAsArray(PdfName.CRLs);
            if (crlArray == null)
            {
                return crlList;
            }

            for (int i = 0; i < crlArray.Size(); i++)
            {
                PdfStream stream = crlArray.GetAsStream(i);
                crlList.Add(new X509CrlParser().ReadCrl(new MemoryStream(stream.GetBytes())));
            }

            return crlList;
        }

        private IList<BasicOcspResp> GetOcspsFromDss()
        {
            // Only responses whose status is Successful are kept, and any other status is skipped
            // silently. Unparsable bytes or a bad response object become a
            // GeneralSecurityException, which ends the whole run in the outer catch of
            // VerifySignature.
            IList<BasicOcspResp> ocspList = new List<BasicOcspResp>();
            if (this.dss == null)
            {
                return ocspList;
            }

            PdfArray ocspArray = this.dss.GetAsArray(PdfName.OCSPs);
            if (ocspArray == null)
            {
                return ocspList;
            }

            for (int i = 0; i < ocspArray.Size(); i++)
            {
                PdfStream stream = ocspArray.GetAsStream(i);
                OcspResp ocspResp;
                try
                {
                    ocspResp = new OcspResp(stream.GetBytes());
                }
                catch (System.IO.IOException ioe)
                {
                    throw new Org.BouncyCastle.Security.GeneralSecurityException(ioe.Message);
                }

                if (ocspResp.Status == (int)OcspRespGenerator.Successful)
                {
                    try
                    {
                        ocspList.Add((BasicOcspResp)ocspResp.GetResponseObject());
                    }
                    catch (Org.BouncyCastle.Ocsp.OcspException ex)
                    {
                        throw new Org.BouncyCastle.Security.GeneralSecurityException(ex.ToString());
                    }

                }
            }

            return ocspList;


        }

        /// <summary>
        /// Looks up the signer's certificate by the issuer and serial number carried in its
        /// SignerID. Returns the first match, or null when the store has none.
        /// </summary>
        private static X509Certificate FindCertificate(SignerInformation signerInformation, IX509Store store)
        {
            X509Certificate c = null;
            X509CertStoreSelector x509CertStoreSelector = new X509CertStoreSelector();
            // In BouncyCastle, SignerID derives from X509CertStoreSelector, which is why this cast
            // holds.
            x509CertStoreSelector.Issuer = ((X509CertStoreSelector)signerInformation.SignerID).Issuer;
            x509CertStoreSelector.SerialNumber = ((X509CertStoreSelector)signerInformation.SignerID).SerialNumber;
            IList matches = new ArrayList(store.GetMatches(x509CertStoreSelector));
            if (matches.Count > 0)
            {
                c = (X509Certificate)matches[0];
            }

            return c;
        }

        /// <summary>
        /// Runs three checks in order and reports them through ReportProgress: 0 and 1 for the
        /// document, 2 and 3 for the signer certificate, 4 and 5 for the timestamp. Even numbers
        /// announce a step with ProgressState, and odd numbers carry its FeatureFlags and message.
        /// Step 6 is sent only for an exception that escapes every inner handler.
        /// </summary>
        private void VerifySignature()
        {
            this.signatureInfo = new PdfSignatureInfo();
            this.status = FeatureFlags.Valid;
            // c and d hold the current step's flag and message and are reset before each step.
            // Within a step a later failure overwrites d, so only the last reason found is
            // reported.
            FeatureFlags c = FeatureFlags.Valid;
            string d = null;

            try
            {
                // The using statement closes the file's document, while the finally block closes
                // any revision document later assigned to pdfDocument.
                using (PdfDocument pdfDoc = this.pdfDocument = new PdfDocument(new PdfReader(this.filePath)))
                {
                    this.pdfDocument.SetCloseReader(true);
                    this.acroForm = PdfAcroForm.GetAcroForm(this.pdfDocument, true);
                    this.signatureUtil = new SignatureUtil(this.pdfDocument);

                    IList<String> names = this.signatureUtil.GetSignatureNames();
                    TimeStampToken timeStampToken = null;
                    SignaturePermissions perms = null;
                    // Example: with names A, B, C and signatureName C, the index is 2, which
                    // equals Count - 1, so the current file is checked. For A the index is 0, so
                    // the revision A covers is extracted. A name not in the list gives -1, which
                    // matches only when the list is empty.
                    var allReadySigned = names.IndexOf(this.signatureName);
                    this.isLatestRevision = allReadySigned == (names.Count - 1);
                    this.signatureInfo.SignatureName = this.signatureName;
                    this.signatureInfo.CoverWholeDocument = this.signatureUtil.SignatureCoversWholeDocument(this.signatureName);
                    this.backgroundWorker1.ReportProgress(0, new ProgressState(VELTARACrypto.PdfSignatureValidity.Informatie));
                    if (this.isLatestRevision)
                    {
                        if (!this.signatureInfo.CoverWholeDocument)
                        {
                            c = FeatureFlags.Invalid;
                            d = Properties.Resources.DocumentAlteredAfterSigning;
                        }
                        this.pkcs7 = this.signatureUtil.ReadSignatureData(this.signatureName);
                    }
                    else
                    {
                        // DSS is read from the full file before switching documents, because the
                        // extracted revision's catalog need not contain it.
                        this.dss = this.pdfDocument.GetCatalog().GetPdfObject().GetAsDictionary(PdfName.DSS);
                        // The revision bytes end where this signature's revision ends, so the
                        // coverage test below compares the signature with its own revision.
                        // signatureInfo.CoverWholeDocument keeps the result measured against the
                        // full file.
                        PdfReader reader = new PdfReader(this.signatureUtil.ExtractRevision(this.signatureName));
                        {
                            this.pdfDocument = new PdfDocument(reader, new DocumentProperties()); 
                            this.acroForm = PdfAcroForm.GetAcroForm(this.pdfDocument, true);
                            this.signatureUtil = new SignatureUtil(this.pdfDocument);
                            this.pkcs7 = this.signatureUtil.ReadSignatureData(this.signatureName);
                            if (!this.signatureUtil.SignatureCoversWholeDocument(this.signatureName))
                            {
                                c = FeatureFlags.Invalid;
                                d = Properties.Resources.DocumentAlteredAfterSigning;
                            }
                        }
                    }

                    // Integrity Check
                    try
                    {
                        // A false result and a thrown exception both mark this step Invalid. The
                        // exception's message is inserted into the EException resource format.
                        if (this.pkcs7.VerifySignatureIntegrityAndAuthenticity() == false)
                        {
                            c = FeatureFlags.Invalid;
                            d = Properties.Resources.SignatureBroken;
                        }
                    }
                    catch (System.Exception error)
                    {
                        c = FeatureFlags.Invalid;
                        d = string.Format(Properties.Resources.EException, error.Message);
                    }

                    // Suspect Check
                    IDictionary<PDFSuspectType, string> map = PdfSuspectFinder.SuspectCheck(this.filePath);
                    // The suspect scan reads the original file path, not the extracted revision. A
                    // null map and an empty map leave the result unchanged. Any entry marks the
                    // step Invalid and appends the map as JSON to the SignatureBroken text.
                    if (map != null)
                    {
                        if (map.Count > 0)
                        {
                            c = FeatureFlags.Invalid;
                            d = Properties.Resources.SignatureBroken + iText.Commons.Utils.JsonUtil.SerializeToString(map);
                        }
                    }
                    // SignaturePosition
                    IList<PdfWidgetAnnotation> fieldWidgets = this.acroForm.GetField(this.signatureName).GetWidgets();
                    // Only the first widget of the field is used. Position stores left, top, width
                    // and height, and the page number comes from pdfDocument, which for an earlier
                    // signature is the extracted revision.
                    if (fieldWidgets != null)
                    {
                        if (fieldWidgets.Count > 0)
                        {
                            iText.Kernel.Geom.Rectangle rect = fieldWidgets[0].GetRectangle().ToRectangle();
                            int page = this.pdfDocument.GetPageNumber(fieldWidgets[0].GetPage());
                            this.signatureInfo.Page = page;
                            this.signatureInfo.Position = new float[] { rect.GetLeft(), rect.GetTop(), rect.GetWidth(), rect.GetHeight() };
                        }
                    }

                    this.signatureInfo.IsTsp = this.pkcs7.IsTsp();
                    this.signatureInfo.DigestAlgorithm = this.pkcs7.GetDigestAlgorithm();
                    this.signatureInfo.EncryptionAlgorithm = this.pkcs7.GetEncryptionAlgorithm();
                    this.signatureInfo.FilterSubtype = this.pkcs7.GetFilterSubtype().ToString();

                    X509Certificate cert = this.pkcs7.GetSigningCertificate();
                    // The DER bytes are kept so that CertInfo and the later CertChecker can each
                    // rebuild the certificate from them.
                    this.signatureInfo.SignerCertificate = cert.GetEncoded();
                    CertInfo certInfo = new CertInfo(this.signatureInfo.SignerCertificate);
                    this.signatureInfo.SignerName = certInfo.ToString();
                    this.signatureInfo.SignDate = this.pkcs7.GetSignDate().ToLocalTime();

                    // A date other than the undefined sentinel means the signature carries a
                    // timestamp token. The token is kept for the timestamp step, and a missing TSA
                    // name becomes an empty string.
                    if (TimestampConstants.UNDEFINED_TIMESTAMP_DATE != this.pkcs7.GetTimeStampDate())
                    {
                        this.signatureInfo.TimestampDate = this.pkcs7.GetTimeStampDate().ToLocalTime();
                        timeStampToken = this.pkcs7.GetTimeStampToken();
                        this.signatureInfo.TimestampService = timeStampToken.TimeStampInfo.Tsa == null ? "" : timeStampToken.TimeStampInfo.Tsa.ToString();
                    }
                    else
                    {
                        this.signatureInfo.TimestampDate = TimestampConstants.UNDEFINED_TIMESTAMP_DATE;
                    }

                    this.signatureInfo.Location = this.pkcs7.GetLocation();
                    this.signatureInfo.Reason = this.pkcs7.GetReason();

                    PdfDictionary sigDict = this.signatureUtil.GetSignatureDictionary(this.signatureName);
                    var ContactInfoString = sigDict.GetAsString(PdfName.ContactInfo);
                    if (ContactInfoString != null)
                    {
                        this.signatureInfo.ContactInfo = ContactInfoString.ToUnicodeString();
                    }

                    // perms starts as null, so these permissions come from this signature
                    // dictionary alone, with no earlier permissions merged in.
                    perms = new SignaturePermissions(sigDict, perms);
                    this.signatureInfo.IsCertification = perms.IsCertification();
                    this.signatureInfo.IsFillInAllowed = perms.IsFillInAllowed();
                    this.signatureInfo.IsAnnotationsAllowed = perms.IsAnnotationsAllowed();

                    // Only a non-empty message from the document step goes into the validity list.
                    // The progress report below is sent either way.
                    if (!string.IsNullOrEmpty(d))
                    {
                        this.signatureInfo.GetSignatureValidity().Add(VELTARACrypto.PdfSignatureValidity.Ongeldig, d);
                    }

                    this.backgroundWorker1.ReportProgress(1, new VerificationProgress(VELTARACrypto.PdfSignatureValidity.Ongeldig, c, d));
                    this.status |= c;

                    X509CertificateParser cp = new X509CertificateParser();
                    // Example: a timestamped signature is checked as of its timestamp date.
                    // Without a timestamp, TimestampDate holds the sentinel, so the signer's
                    // claimed sign date is used instead.
                    DateTime signatureValidityCheckTime = this.signatureInfo.TimestampDate;
                    if (signatureValidityCheckTime == TimestampConstants.UNDEFINED_TIMESTAMP_DATE)
                    {
                        signatureValidityCheckTime = this.signatureInfo.SignDate;
                    }

                    // Signature Check
                    IList<X509Crl> crlList = this.GetCrlsFromDss();
                    // Both lists are built on every run, but CertChecker receives them only when
                    // the signature is not the last.
                    IList<BasicOcspResp> ocspList = this.GetOcspsFromDss();

                    this.backgroundWorker1.ReportProgress(2, new ProgressState(VELTARACrypto.PdfSignatureValidity.Informatie));
                    d = null;
                    c = FeatureFlags.Valid;
    
                    // The signer certificate is rebuilt from its stored bytes and checked at
                    // signatureValidityCheckTime.
                    CertChecker cc = new CertChecker(cp.ReadCertificate(this.signatureInfo.SignerCertificate), signatureValidityCheckTime, true, true);

                    if (!isLatestRevision)
                    {
                        cc.SetCRLs(crlList);
                        cc.SetOCSPs(ocspList);
                    }

                    if (ExtraStore != null)
                    {
                        cc.SetExtraStore(ExtraStore);
                    }

                    cc.OnlineCheckingAllowed = OnlineCheckingAllowed;
                    cc.OCSPCheckingAllowed = this.ocspCheckingAllowed;
                    try
                    {
                        // A return of 0 leaves c Valid but sets d to the VerificationFailed text.
                        // Any other return records the checker's last error in the validity list
                        // and marks the step Invalid. An exception from Verify is handled here and
                        // does not reach the outer catch.
                        if (cc.Verify() == 0)
                        {
                            d = Properties.Resources.VerificationFailed;
                        }
                        else
                        {
                            this.signatureInfo.AddSignatureValidity(VELTARACrypto.PdfSignatureValidity.Ongeldig, cc.GetLastError());
                            d = cc.GetLastError();
                            c = FeatureFlags.Invalid;
                        }
                    }
                    catch (System.Exception error)
                    {
                        c = FeatureFlags.Invalid;
                        d = Properties.Resources.VerificationNotPossible + error.Message;
                        this.signatureInfo.AddSignatureValidity(VELTARACrypto.PdfSignatureValidity.Ongeldig, Properties.Resources.VerificationNotPossible + error.Message);
                    }

                    // Step 3 carries the signer-certificate result, which is OR-ed into status the
                    // same way as the step 1 result.
                    this.backgroundWorker1.ReportProgress(3, new VerificationProgress(VELTARACrypto.PdfSignatureValidity.Ongeldig, c, d));
                    this.status |= c;
                    this.backgroundWorker1.ReportProgress(4, new ProgressState(VELTARACrypto.PdfSignatureValidity.Informatie));
          
                    // TimeStampCheck
                    try
                    {
                        d = null;
                        c = FeatureFlags.Valid;
                        // A missing token counts as a failure: NotTimestamped is recorded in the
                        // validity list, and step 5 reports Invalid.
                        if (timeStampToken != null)
                        {
                            ICollection signers = timeStampToken.ToCmsSignedData().GetSignerInfos().GetSigners();
                            IX509Store x509s = timeStampToken.GetCertificates("Collection");
                            // The loop stops at the first signer that verifies against its
                            // certificate. If a signer fails, the throw ends the step, so later
                            // signers are not tried. Each iteration overwrites TSACertificate with
                            // the current signer's certificate.
                            foreach (SignerInformation signerInformation in signers)
                            {
                                // A null result makes GetEncoded throw. The catch below then finds
                                // c still Valid and sets d to VerificationNotPossible plus the
                                // error message.
                                X509Certificate tsaCert = FindCertificate(signerInformation, x509s);
                                this.signatureInfo.TSACertificate = tsaCert.GetEncoded();
                                if (signerInformation.Verify(tsaCert))
                                {
                                    break;
                                }
                                else
                                {
                                    c = FeatureFlags.Invalid;
                                    d = Properties.Resources.CouldNotVerifySignature;
                                    throw new System.Exception(d);
                                }
                            }

                            // Compares the timestamp's message imprint with the signature, so a
                            // TSA signature that verifies but covers a different hash still fails.
                            if (!this.pkcs7.VerifyTimestampImprint())
                            {
                                c = FeatureFlags.Invalid;
                                d = Properties.Resources.TimestampInvalid;
                                throw new System.Exception(d);
                            }

                            // The TSA certificate is checked with the same time, revocation lists,
                            // extra store and online options as the signer certificate.
                            if (this.signatureInfo.TSACertificate != null)
                            {
                                cc = new CertChecker(cp.ReadCertificate(this.signatureInfo.TSACertificate), signatureValidityCheckTime, true, true);

                                if (!isLatestRevision)
                                {
                                    cc.SetCRLs(crlList);
                                    cc.SetOCSPs(ocspList);
                                }

                                if (ExtraStore != null)
                                {
                                    cc.SetExtraStore(ExtraStore);
                                }

                                cc.OnlineCheckingAllowed = OnlineCheckingAllowed;
                                cc.OCSPCheckingAllowed = this.ocspCheckingAllowed;
                                try
                                {
                                    if (cc.Verify() == 0)
                                    {
                                        d = Properties.Resources.VerificationFailed;
                                    }
                                    else
                                    {
                                        this.signatureInfo.AddSignatureValidity(VELTARACrypto.PdfSignatureValidity.Ongeldig, cc.GetLastError());
                                        d = cc.GetLastError();
                                        c = FeatureFlags.Invalid;
                                    }
                                }
                                catch (System.Exception error)
                                {
                                    c = FeatureFlags.Invalid;
                                    d = Properties.Resources.VerificationNotPossible + error.Message;
                                    this.signatureInfo.AddSignatureValidity(VELTARACrypto.PdfSignatureValidity.Ongeldig, Properties.Resources.VerificationNotPossible + error.Message);
                                }
                            }
                        }
                        else
                        {
                            c = FeatureFlags.Invalid;
                            d = Properties.Resources.NotTimestamped;
                            Thread.Sleep(100);
                            this.signatureInfo.AddSignatureValidity(VELTARACrypto.PdfSignatureValidity.Ongeldig, d);
                        }

                    }
                    catch (System.Exception error)
                    {
                        // The throws above set c to Invalid first, so their specific message is
                        // kept. Only unexpected exceptions, which arrive with c still Valid, get
                        // the generic VerificationNotPossible text.
                        if (c == FeatureFlags.Valid)
                        {
                            c = FeatureFlags.Invalid;
                            d = Properties.Resources.VerificationNotPossible + error.Message;
                        }
                    }

                    this.backgroundWorker1.ReportProgress(5, new VerificationProgress(VELTARACrypto.PdfSignatureValidity.Ongeldig, c, d));
                    this.status |= c;
                }
            }
            catch (System.Exception error)
            {
                // Reached, for example, when the file cannot be read, the field is missing or a
                // DSS OCSP entry is malformed. It overrides every earlier step result with Invalid
                // and reports step 6.
                this.status = FeatureFlags.Invalid;
                this.backgroundWorker1.ReportProgress(6, new VerificationProgress(VELTARACrypto.PdfSignatureValidity.Ongeldig, FeatureFlags.Invalid, string.Format(Properties.Resources.ExceptionOccurred, error.Message)));
            }
            finally
            {
                // Closes the revision document when one was created. For the last signature,
                // pdfDocument is the same document that the using statement closes.
                if (this.pdfDocument != null)
                {
                    this.pdfDocument.Close();
                }
            }
        }
    }
}
