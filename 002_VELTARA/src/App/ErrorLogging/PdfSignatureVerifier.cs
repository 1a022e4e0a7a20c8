/*
 * Reads the signature fields of one PDF with iTextSharp, checks each signature in turn, and
 * reports per-signature findings as PageSnapshot entries plus an overall PageOptions value in
 * Result. VerifySignatures runs three checks per signature: the signed byte range, the signer
 * certificate through CertChecker, and the timestamp token with its certificate. Each check raises
 * StepStarted before it and StepCompleted after it, tagged with the PageRotation value that names
 * the step. OnlineCheckingAllowed, AdditionalCrls and Proxy must be set before VerifySignatures
 * runs, since they are copied into every CertChecker it creates. After the loop, the %%EOF counts
 * of the extracted revisions decide whether every signature is also marked as changed after
 * signing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;

using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;

using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;

using VELTARA.PdfViewer;
using VELTARA.Pki;

namespace App.ErrorLogging
{
    /// <summary>
    /// Hỗ trợ xác thực (verification) các chữ ký trong file PDF
    /// </summary>
    class PdfSignatureVerifier
    {
        /// <summary>
        /// Sự kiện được gọi khi bắt đầu xác thực một chữ ký
        /// </summary>
        public event StepStartedHandler StepStarted;
        /// <summary>
        /// Sự kiện được gọi khi kết thúc xác thực một chữ ký
        /// </summary>
        public event StepCompletedHandler StepCompleted;
        /// <summary>
        /// Handler for StepStarted; the DocumentEventArgs carries a PageRotation value that tells
        /// listeners which of the three checks is starting (None, Rotate90 or Rotate180).
        /// </summary>
        public delegate void StepStartedHandler(object sender, DocumentEventArgs e);
        /// <summary>
        /// Handler for StepCompleted; the PageEventArgs carries the same step tag plus the
        /// PageOptions status that step produced, which is None when the step found nothing.
        /// </summary>
        public delegate void StepCompletedHandler(object sender, PageEventArgs e);
        protected void OnStepStarted(DocumentEventArgs e)
        {
            // Raising the event is a no-op when nobody has subscribed; this instance is passed as
            // the sender.
            if (StepStarted != null)
                StepStarted(this, e);
        }

        protected void OnStepCompleted(PageEventArgs e)
        {
            // Same pattern as OnStepStarted. If a step throws before reaching its completion call,
            // this is not raised for that step.
            if (StepCompleted != null)
                StepCompleted(this, e);
        }

        /// <summary>
        /// File PDF cần xác thực
        /// </summary>
        private string filePath;

        /// <summary>
        /// Khởi tạo đối tượng xác thực chữ ký cho file PDF
        /// </summary>
        /// <param name="filePath">File PDF chứa chữ ký</param>
        public PdfSignatureVerifier(string filePath)
        {
            // The path is only stored here; the file is opened fresh on each VerifySignatures
            // call, so it must still exist and be readable at that time.
            this.filePath = filePath;
        }

        /// <summary>
        /// Kiểm tra CRL trực tuyến hay không
        /// </summary>
        private bool onlineCheckingAllowed;
        /// <summary>
        /// Kiểm tra CRL trực tuyến hay không
        /// </summary>
        public bool OnlineCheckingAllowed
        {
            // Defaults to false. The value is handed to each CertChecker as its
            // OnlineCheckingAllowed setting.
            get { return onlineCheckingAllowed; }
            set { onlineCheckingAllowed = value; }
        }

        /// <summary>
        /// Left null unless set. The array is passed unchanged to every CertChecker built in
        /// VerifySignatures, for both the signer and the timestamp certificates.
        /// </summary>
        private string[] additionalCrls;
        /// <summary>
        /// Danh sách file CRL bổ sung
        /// </summary>
        public string[] AdditionalCrls
        {
            get { return additionalCrls; }
            set { additionalCrls = value; }
        }

        /// <summary>
        /// Left null unless set. It is handed to each CertChecker together with the CRL settings.
        /// </summary>
        private WebProxy proxy;
        /// <summary>
        /// Cấu hình proxy kết nối Internet khi thực hiện kiểm tra chứng thư số (ví dụ kiểm tra CRL)
        /// </summary>
        public WebProxy Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        /// <summary>
        /// Accumulates every status flag raised during the last VerifySignatures call; it is reset
        /// to None at the start of each call.
        /// </summary>
        private PageOptions result;
        /// <summary>
        /// Trạng thái chữ ký
        /// </summary>
        public PageOptions Result
        {
            // Read-only: only VerifySignatures writes it, so it is meaningful only after that
            // method has run.
            get { return result; }
        }

        /// <summary>
        /// Lấy danh sách các đối tượng chứa thông tin về chữ ký
        /// </summary>
        /// <param name="fileName">File PDF chứa chữ ký</param>
        public static List<PageSnapshot> GetSignatureInfos(string fileName)
        {
            // Static helper that lists signatures without verifying them; it fills only Name,
            // IsSelected, Bounds and PageNumber.
            List<PageSnapshot> signatures = new List<PageSnapshot>();
            PdfReader reader = null;
            // Any failure, including a missing file or a field with no positions, is rethrown
            // wrapped in a new Exception with the original as InnerException.
            try
            {
                // Đọc file PDF
                reader = new PdfReader(fileName);
                // AcroFields gives access to the form fields, and signature fields are among them.
                AcroFields fields = reader.AcroFields;

                // Danh sách chữ ký
                List<string> names = fields.GetSignatureNames();
                for (int k = 0; k < names.Count; ++k)
                {
                    PageSnapshot temp = new PageSnapshot();

                    // Lấy tên chữ ký
                    string name = names[k];
                    temp.Name = name;
                    // Kiểm tra chữ ký bao phủ hay không
                    temp.IsSelected = fields.SignatureCoversWholeDocument(name);
                    // Lấy vị trị chữ ký
                    var pos1 = fields.GetFieldPositions(name)[0];
                    // The PDF rectangle's float coordinates are truncated to int by the casts,
                    // e.g. Left 72.9 becomes 72. Top is used as the y value of the System.Drawing
                    // rectangle.
                    Rectangle pos = new Rectangle((int)pos1.position.Left, (int)pos1.position.Top, (int)pos1.position.Width, (int)pos1.position.Height);
                    temp.Bounds = pos;
                    // Page numbers come from iTextSharp as reported, so the first page is page 1.
                    temp.PageNumber = pos1.page;
                    // Thêm vào danh sách trả về
                    signatures.Add(temp);
                }

                return signatures;
            }
            catch (Exception ex)
            {
                // The reader is still closed by the finally block before the wrapped exception
                // leaves the method.
                throw new Exception("Lỗi nạp danh sách chữ ký: ", ex);
            }
            finally
            {
                // The reader stays null if the PdfReader constructor threw, so Close is called
                // only on a reader that was actually opened.
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Lấy CA trung gian của chữ ký
        /// </summary>
        /// <param name="signer"></param>
        /// <param name="store"></param>
        /// <returns></returns>
        public static X509Certificate FindSignerCertificate(SignerInformation signer, IX509Store store)
        {
            // Returns null when the store holds no certificate matching the signer; callers must
            // handle that.
            X509Certificate signerCert = null;
            // The selector matches on issuer and serial number, the pair a CMS SignerInfo uses to
            // identify its signing certificate.
            X509CertStoreSelector signerConstraints = new X509CertStoreSelector();
            // The cast relies on BouncyCastle's SignerID deriving from X509CertStoreSelector.
            signerConstraints.Issuer = ((X509CertStoreSelector)signer.SignerID).Issuer;
            signerConstraints.SerialNumber = ((X509CertStoreSelector)signer.SignerID).SerialNumber;
            // GetMatches returns a collection; copying it into an ArrayList allows indexed access
            // to the first match.
            System.Collections.IList certCollection = new System.Collections.ArrayList(store.GetMatches(signerConstraints));
            
            // If several certificates match, the first one returned by the store is used.
            if (certCollection.Count > 0)
                signerCert = (X509Certificate)certCollection[0];

            return signerCert;
        }

        /// <summary>
        /// Counts the %%EOF markers in a stream. VerifySignatures uses the count per extracted
        /// revision to tell how many incremental updates each signature's revision contains.
        /// </summary>
        private int CountEofMarkers(Stream stream)
        {
            // Đếm số token %%EOF tìm thấy trong file
            PRTokeniser tokenizer = new PRTokeniser(new RandomAccessFileOrArray(stream));
            // The count starts at zero, so a stream with no %%EOF at all yields 0.
            int count = 0;
            try
            {
                // Scanning always starts from the first byte, whatever the stream position was on
                // entry.
                tokenizer.Seek(0);

                // Only five bytes of each line segment are kept, exactly the length of "%%EOF", so
                // longer text on a line is not compared.
                byte[] line = new byte[5];
                // Holds the file pointer from before each segment is read, so a match can be
                // rewound to where that segment began.
                long position = tokenizer.FilePointer;
                while (tokenizer.ReadLineSegment(line))
                {
                    // token % (37) ?
                    if (line[0] == 37)
                    {
                        // The compare is case-insensitive, so a line starting with "%%eof" is
                        // counted as well.
                        var text = PdfEncodings.ConvertToString(line, null);
                        if (text.StartsWith("%%EOF", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ++count;
                            // Đặt con trỏ đọc file pdf về vị trí của token %EOF
                            tokenizer.Seek(position);
                            tokenizer.NextToken();
                        }
                    }
                    // Recorded after each segment so that the next match can be rewound to its own
                    // start.
                    position = tokenizer.FilePointer;
                }

                return count;
            }
            finally
            {
                // Closing the tokenizer in finally runs even when reading throws; the exception
                // itself still propagates to the caller.
                tokenizer.Close();
            }
        }

        /// <summary>
        /// Xác thực các chữ ký trong tài liệu
        /// </summary>
        /// <returns>Trạng thái các chữ ký</returns>
        public List<PageSnapshot> VerifySignatures()
        {
            // Cleared first so that flags from an earlier call cannot leak into this one.
            result = PageOptions.None;
            List<PageSnapshot> trangThaiChuKy = new List<PageSnapshot>();
            PdfReader reader = null;
            try
            {
                // allCovered becomes true if any signature covers the whole file. isFormUpdated is
                // set after the loop from the %%EOF counts.
                bool allCovered = false
                    , isFormUpdated = false;
                // One %%EOF count per signature whose revision was extracted, in the order the
                // names are processed. A signature that fails earlier in its try block adds no
                // entry.
                List<int> rangeLengths = new List<int>();

                // Đọc file PDF
                reader = new PdfReader(filePath);
                AcroFields fields = reader.AcroFields;

                // Danh sách chữ ký
                List<string> names = fields.GetSignatureNames();
                // With no signatures, Result becomes Option1, the loop body never runs, and an
                // empty list is returned.
                if (names.Count == 0)
                {
                    result = PageOptions.Option1;
                }

                for (int k = 0; k < names.Count; ++k)
                {
                    // Each signature gets its own Annotations map, keyed by status flag. Adding a
                    // flag twice to the same map would throw, which the checks below avoid.
                    PageSnapshot temp = new PageSnapshot();
                    temp.Annotations = new Dictionary<PageOptions, string>();
                    
                    // Lấy tên chữ ký
                    string name = names[k];
                    temp.Name = name;

                    // Any exception not caught by an inner handler ends all checks for this
                    // signature and is recorded as Option13. The snapshot is still added to the
                    // returned list.
                    try
                    {
                        // Bắt đầu một chữ ký mới, tạm thời khi mới bắt đầu giả sử chữ ký hợp lệ
                        PageOptions status = PageOptions.None;
                        DateTime signDate = DateTime.MinValue;

                        // Kiểm tra chữ ký bao phủ hay không
                        temp.IsSelected = fields.SignatureCoversWholeDocument(name);
                        // OR-ing means one whole-document signature is enough for allCovered, e.g.
                        // IsSelected values false, true give true.
                        allCovered |= temp.IsSelected;
                        // Lấy vị trị chữ ký
                        var pos1 = fields.GetFieldPositions(name);
                        // Unlike GetSignatureInfos, a field with no positions is tolerated here,
                        // and PageNumber and Bounds are simply left unset.
                        if (pos1 != null && pos1.Count > 0)
                        {
                            temp.PageNumber = pos1[0].page;
                            temp.Bounds = new Rectangle((int)pos1[0].position.Left, (int)pos1[0].position.Top, (int)pos1[0].position.Width, (int)pos1[0].position.Height);
                        }

                        // ExtractRevision returns the bytes up to the end of this signature's
                        // revision; disposing the stream after counting releases it.
                        using (var revision = fields.ExtractRevision(name))
                        {
                            var rangeLen = CountEofMarkers(revision);
                            rangeLengths.Add(rangeLen);
                        }

#region Kiểm tra checksum
                        // Step one checks the signed content and byte range.
                        OnStepStarted(new DocumentEventArgs(PageRotation.None));

                        // VerifySignature builds the PKCS#7 object from the signature field; a
                        // failure here is caught by the per-signature handler as Option13.
                        PdfPKCS7 pkcs7 = fields.VerifySignature(name);
                        // IsVisible receives IsTsp, which is true when the signature is a
                        // document-level timestamp rather than a signer's signature.
                        temp.IsVisible = pkcs7.IsTsp;
                        temp.CreatedAt = pkcs7.SignDate;
                        // signDate starts as the date claimed inside the signature and is replaced
                        // below by the timestamp date when a token exists. Both certificate checks
                        // validate at this time.
                        signDate = temp.CreatedAt;
                        // Thumbnail keeps the signer certificate's encoded bytes, which are reused
                        // below to build the X509Certificate2 for CertChecker.
                        temp.Thumbnail = pkcs7.SigningCertificate.GetEncoded();
                        
                        TimeStampToken tk = pkcs7.TimeStampToken;
                        if (tk != null)
                        {
                            // The timestamp time is converted to local time before it is stored
                            // and used as the reference time.
                            temp.ModifiedAt = pkcs7.TimeStampDate.ToLocalTime();
                            signDate = temp.ModifiedAt;
                        }

                        // A failed digest check takes priority: in that case the coverage check is
                        // not reported for this signature.
                        if (!pkcs7.Verify())
                        {
                            status = PageOptions.Option2;
                            temp.Annotations.Add(PageOptions.Option2, "Tài liệu đã bị chỉnh sửa sau khi ký.");
                        }
                        else if (!temp.IsSelected)
                        {
                            status = PageOptions.Option11;
                            temp.Annotations.Add(PageOptions.Option11, "Chữ ký được đặt ở các vị trí không liền kề trong file PDF.");
                        }

                        // Flags are combined with bitwise OR, so Result gathers problems from
                        // every step of every signature.
                        result |= status;
                        OnStepCompleted(new PageEventArgs(PageRotation.None, status));
#endregion

#region Kiểm tra chứng thư số
                        // Step two checks the signer certificate at signDate.
                        OnStepStarted(new DocumentEventArgs(PageRotation.Rotate90));

                        // The status is reset so this step reports only its own finding.
                        status = PageOptions.None;
                        // Khởi tạo đối tượng kiểm tra chứng thư số
                        CertChecker cc = new CertChecker(new System.Security.Cryptography.X509Certificates.X509Certificate2(temp.Thumbnail), signDate, true, false, null);
                        cc.AdditionalCRLs = additionalCrls;
                        cc.Proxy = proxy;
                        cc.OnlineCheckingAllowed = onlineCheckingAllowed;
                        // OCSP is switched off, so revocation is checked only through CRLs, the
                        // extra CRL files and online access as configured.
                        cc.CheckingViaOcsp = false;

                        try
                        {
                            // Check returns an integer code. Codes 1, 2, 3, 4, 8 and 9 map to
                            // Option6, codes 5, 6, 10 and 11 to Option7, and code 7 to Option9.
                            // Any other code leaves status None, and then no annotation is added.
                            var ret = cc.Check();
                            string reason = "";

                            switch (ret)
                            {
                                case 8:
                                    status = PageOptions.Option6;
                                    reason = "Chứng thư số đã bị thu hồi.";
                                    break;
                                case 1:
                                    status = PageOptions.Option6;
                                    reason = "Chứng thư số đã bị thu hồi, tuy nhiên ngày thu hồi không ảnh hưởng đến thời điểm ký.";
                                    break;
                                case 2:
                                    status = PageOptions.Option6;
                                    reason = "Chứng thư số đã bị thu hồi, tuy nhiên ngày thu hồi không ảnh hưởng đến thời điểm ký.";
                                    break;
                                case 9:
                                    status = PageOptions.Option6;
                                    reason = "Chứng thư số đã bị thu hồi, không rõ lý do hệ thống chưa cho verify (sẽ cải thiện lý do sau).";
                                    break;
                                case 4:
                                    status = PageOptions.Option6;
                                    reason = "Chứng thư số đã bị thu hồi, không hợp lệ tại thời điểm ký";
                                    break;
                                case 3:
                                    status = PageOptions.Option6;
                                    reason = "Không có giấy phép chạy dịch vụ, không thể kiểm tra chứng thư số.";
                                    break;
                                case 6:
                                    status = PageOptions.Option7;
                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký.";
                                    break;
                                case 10:
                                    status = PageOptions.Option7;
                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký do sai thông tin trong timestamp.";
                                    break;
                                case 5:
                                    status = PageOptions.Option7;
                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký.";
                                    break;
                                case 11:
                                    status = PageOptions.Option7;
                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký do sai thông tin trong timestamp.";
                                    break;
                                case 7:
                                    status = PageOptions.Option9;
                                    reason = "Chứng thư số đã update chứng chỉ.";
                                    break;
                            }

                            if (status != PageOptions.None)
                                temp.Annotations.Add(status, reason);
                        }
                        catch (Exception ex)
                        {
                            // An exception inside CertChecker is reported as Option7 with its
                            // message, rather than aborting the signature.
                            status = PageOptions.Option7;
                            temp.Annotations.Add(PageOptions.Option7, ex.Message);
                        }

                        // Sau khi hoàn tất chw ký số, lưu lại trạng thái của chữ ký
                        result |= status;
                        // Completion of step two is reported with that step's own status, not the
                        // accumulated Result.
                        OnStepCompleted(new PageEventArgs(PageRotation.Rotate90, status));
#endregion

#region Kiểm tra chứng thư số timestamp
                        // Step three checks the timestamp token, its signature, its imprint and
                        // its certificate.
                        OnStepStarted(new DocumentEventArgs(PageRotation.Rotate180));

                        // Bắt đầu một chữ ký mới, tạo trường hợp giả sử tại thời điểm chưa kiểm tra timestamp là hợp lệ (vì lúc này timestamp có thể không tồn tại)
                        status = PageOptions.None;
                        // Exceptions thrown inside this block are caught below; they become
                        // Option8 only if no status was set before the throw.
                        try
                        {
                            // Kiểm tra token timestamp
                            if (tk != null)
                            {
                                // Lấy các chứng chỉ của timestamp
                                var sigs = tk.ToCmsSignedData().GetSignerInfos().GetSigners();
                                // "Collection" selects the store type that holds the certificates
                                // embedded in the token.
                                IX509Store certificates = tk.GetCertificates("Collection");
                                foreach (SignerInformation signer in sigs)
                                {
                                    // If the token carries no matching certificate, this returns
                                    // null, GetEncoded then throws, and the catch below records
                                    // Option8.
                                    X509Certificate certificate = FindSignerCertificate(signer, certificates);
                                    // ImageData keeps the timestamp signer certificate's bytes for
                                    // the certificate check further down.
                                    temp.ImageData = certificate.GetEncoded();
                                    // Verify signature
                                    if (!signer.Verify(certificate))
                                    {
                                        // status is still None at this point, so this sets it to
                                        // Option4. The throw then skips the imprint and
                                        // certificate checks, and because status is no longer
                                        // None, the catch adds no Option8.
                                        status |= PageOptions.Option4;
                                        temp.Annotations.Add(PageOptions.Option4, "Chữ ký timestamp không hợp lệ.");
                                        throw new Exception("Chữ ký timestamp không hợp lệ.");
                                    }
                                    // Only the first signer of the token is checked; the loop
                                    // exits after it.
                                    break;
                                }

                                // Kiểm tra tính hợp lệ của timestamp -- không thực hiện với chữ ký timestamp của tài liệu
                                if (!pkcs7.IsTsp)
                                {
                                    // The imprint check compares the token's message imprint with
                                    // this signature. It and the timestamp certificate check are
                                    // skipped for document timestamps, which end this step with
                                    // status None.
                                    if (!pkcs7.VerifyTimestampImprint())
                                    {
                                        status = PageOptions.Option4;
                                        temp.Annotations.Add(PageOptions.Option4, "Chữ ký timestamp không hợp lệ.");
                                    }
                                    else // Kiểm tra chứng thư số của timestamp, nếu như timestamp không lỗi
                                    {
                                        // Đối tượng kiểm tra chứng thư số
                                        cc = new CertChecker(new System.Security.Cryptography.X509Certificates.X509Certificate2(temp.ImageData), signDate, true, false, null);
                                        cc.AdditionalCRLs = additionalCrls;
                                        cc.Proxy = proxy;
                                        cc.OnlineCheckingAllowed = onlineCheckingAllowed;
                                        cc.CheckingViaOcsp = false;

                                        try
                                        {
                                            // The same code grouping as step two is used, mapped
                                            // to timestamp flags: 1, 2, 3, 4, 8 and 9 give
                                            // Option5, 5, 6, 10 and 11 give Option8, and 7 gives
                                            // Option10.
                                            int ret = cc.Check();
                                            string reason = "";
                                            PageOptions tmpStatus = PageOptions.None;

                                            switch (ret)
                                            {
                                                case 8:
                                                    tmpStatus = PageOptions.Option5;
                                                    reason = "Chứng thư số đã bị thu hồi.";
                                                    break;
                                                case 1:
                                                    tmpStatus = PageOptions.Option5;
                                                    reason = "Chứng thư số đã bị thu hồi, tuy nhiên ngày thu hồi không ảnh hưởng đến thời điểm ký.";
                                                    break;
                                                case 2:
                                                    tmpStatus = PageOptions.Option5;
                                                    reason = "Chứng thư số đã bị thu hồi, tuy nhiên ngày thu hồi không ảnh hưởng đến thời điểm ký.";
                                                    break;
                                                case 9:
                                                    tmpStatus = PageOptions.Option5;
                                                    reason = "Chứng thư số đã bị thu hồi, không rõ lý do hệ thống chưa cho verify (sẽ cải thiện lý do sau).";
                                                    break;
                                                case 4:
                                                    tmpStatus = PageOptions.Option5;
                                                    reason = "Chứng thư số đã bị thu hồi, không hợp lệ tại thời điểm ký";
                                                    break;
                                                case 3:
                                                    tmpStatus = PageOptions.Option5;
                                                    reason = "Không có giấy phép chạy dịch vụ, không thể kiểm tra chứng thư số.";
                                                    break;
                                                case 6:
                                                    tmpStatus = PageOptions.Option8;
                                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký trên timestamp.";
                                                    break;
                                                case 10:
                                                    tmpStatus = PageOptions.Option8;
                                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký trên timestamp.";
                                                    break;
                                                case 5:
                                                    tmpStatus = PageOptions.Option8;
                                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký.";
                                                    break;
                                                case 11:
                                                    tmpStatus = PageOptions.Option8;
                                                    reason = "Chứng thư số không hợp lệ tại thời điểm ký do sai thông tin trong timestamp.";
                                                    break;
                                                case 7:
                                                    tmpStatus = PageOptions.Option10;
                                                    reason = "Chứng thư số đã update chứng chỉ.";
                                                    break;
                                            }

                                            if (tmpStatus != PageOptions.None)
                                            {
                                                temp.Annotations.Add(tmpStatus, reason);

                                                // status changes only when a code was recognised, so
                                                // an unknown code leaves this step at None.
                                                status = tmpStatus;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A CertChecker exception is recorded here and not
                                            // rethrown, so the outer catch does not add a second
                                            // Option8.
                                            status = PageOptions.Option8;
                                            temp.Annotations.Add(PageOptions.Option8, ex.Message);
                                        }
                                    }
                                }
                            }
                            else // Lỗi không tìm thấy timestamp
                            {
                                // A signature without a timestamp token is flagged Option3.
                                status = PageOptions.Option3;
                                temp.Annotations.Add(PageOptions.Option3, "Chứng thư số không hợp lệ tại thời điểm ký.");
                            }
                        }
                        catch (Exception ex)
                        {
                            // The guard keeps an earlier flag, e.g. Option4 from a failed token
                            // signature, and avoids adding a second annotation for the same
                            // failure.
                            if (status == PageOptions.None)
                            {
                                status = PageOptions.Option8;
                                temp.Annotations.Add(PageOptions.Option8, "Lỗi kiểm tra chứng thư số thời gian: " + ex.Message);
                            }
                        }

                        // Sau khi hoàn tất kiểm tra timestamp, lưu lại trạng thái của chữ ký
                        result |= status;
                        OnStepCompleted(new PageEventArgs(PageRotation.Rotate180, status));
#endregion
                    }
                    catch (Exception ex)
                    {
                        // Only Result and this snapshot's annotations change; the loop moves on to
                        // the next signature.
                        result |= PageOptions.Option13;
                        temp.Annotations.Add(PageOptions.Option13, string.Format("Không xác thực được chữ ký. Chữ ký có thể bị hỏng hoặc đã bị sửa đổi. Lý do ({0})", ex.Message));
                    }

                    // Thêm chữ ký vào danh sách trả về
                    trangThaiChuKy.Add(temp);
                }

                // The revision comparison runs only when at least one signature covers the whole
                // file; otherwise every signature is marked below anyway.
                if (allCovered)
                {
                    // Walks adjacent pairs from the last entry back to the first, and stops at the
                    // first pair whose counts rise by more than one.
                    for (var i = rangeLengths.Count - 1; i > 0; --i)
                    {
                        var rangeLen = rangeLengths[i];
                        var prevRangeLen = rangeLengths[i - 1];
                        // For example, counts 1, 2, 4 give 4 - 2 = 2 at the last pair, so
                        // isFormUpdated becomes true, while 1, 2, 3 never differ by more than one.
                        if (rangeLen - prevRangeLen > 1)
                        {
                            isFormUpdated = true;
                            break;
                        }
                    }
                }
                
                // When this holds, every returned signature gets the Option2 note. Only the
                // annotations change; Result keeps the flags gathered in the loop.
                if (!allCovered || isFormUpdated)
                {
                    // Nếu có bất kỳ version nào được update, thì đánh dấu trạng thái của tất cả chữ ký trước đó đều bị modified.
                    for (var i = 0; i < trangThaiChuKy.Count; ++i)
                    {
                        var signature = trangThaiChuKy[i];
                        // The indexer is used instead of Add, so a signature that already has an
                        // Option2 note from step one does not throw.
                        signature.Annotations[PageOptions.Option2] =
                            "Tài liệu đã bị chỉnh sửa sau khi ký.";
                        // Writing the entry back keeps the change in the list, which matters if
                        // PageSnapshot is a value type.
                        trangThaiChuKy[i] = signature;
                    }
                }

                return trangThaiChuKy;
            }
            finally
            {
                // The reader stays null if opening the file failed. Any exception from opening or
                // reading propagates unwrapped once the finally block has run.
                if (reader != null)
                    reader.Close();
            }
        }
    }
}
