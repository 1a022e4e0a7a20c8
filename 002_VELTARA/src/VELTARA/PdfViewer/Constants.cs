/*
 * Holds fixed Vietnamese status, validation, result and preview texts for the signing dialog; the
 * ones with {0} are composite format strings for string.Format, and the rest contain no
 * placeholders.
 */
namespace VELTARA.PdfViewer
{
    /// <summary>
    /// Texts and formats of the signing dialog (frmSign).
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Example: string.Format with "contract" gives "contract_signed.pdf".
        /// </summary>
        public const string DefaultSavedFileName = "{0}_signed.pdf";
        /// <summary>
        /// File-dialog filter syntax: the shown description, a bar, then the wildcard pattern.
        /// </summary>
        public const string FilterPdfExtension = "Tài liệu PDF (*.pdf)|*.pdf";

        public const string MessageDefaultReady = "Sẵn sàng";
        public const string MessageWorkProcess = "Đang xử lý ...";
        public const string MessageWorkerCanceled = "Đã hủy kiểm tra.";
        public const string MessageBackGroundCheckerIsRunning = "Đang kiểm tra chứng thư, vui lòng đợi.";
        public const string MessageManagerProfile = "Quản lý mẫu chữ ký ...";

        public const string MessageNoCertInfo = "Chưa chọn chứng thư số.";
        public const string MessageIssuerCertInfo = "Cấp bởi: {0}";
        /// <summary>
        /// A bare {0}: formatting returns the argument's text as is, so this and
        /// MessageCheckCertOKLink add no fixed wording.
        /// </summary>
        public const string MessageCertInfo = "{0}";

        public const string MessageCheckCertProcess = "Đang kiểm tra chứng thư ...";
        public const string MessageCheckCertOK = "Chứng thư hợp lệ.";
        public const string MessageCheckCertOKLabel = "Hợp lệ";
        public const string MessageCheckCertOKLink = "{0}";
        public const string MessageCheckCertOkViaOCSP = "Chứng thư hợp lệ (đã kiểm tra qua OCSP).";
        /// <summary>
        /// Ends in a colon and a space, ready for a reason to be appended.
        /// </summary>
        public const string MessageCheckCertInvalid = "Chứng thư không hợp lệ: ";
        public const string MessageCheckCertChooseEmpty = "Chưa chọn chứng thư số để ký.";
        public const string MessageCheckNoIssuerCert = "Không tìm thấy chứng thư của nơi cấp.";
        public const string MessageCheckNoCrl = "Không tải được danh sách thu hồi (CRL) hoặc không hỏi được OCSP.";
        public const string MessageCheckCertExpired = "Chứng thư đã hết hạn.";
        public const string MessageCheckCertNotValidYet = "Chứng thư chưa có hiệu lực.";
        public const string MessageCheckCertRevoked = "Chứng thư đã bị thu hồi.";
        public const string MessageCheckCertSuppended = "Chứng thư đang bị tạm dừng hoặc chưa rõ trạng thái.";
        public const string MessageCheckChainBuildFailed = "Không xây dựng được chuỗi chứng thư hợp lệ.";
        public const string MessageCheckInvalidIssuerCert = "Chứng thư của nơi cấp không hợp lệ.";
        public const string MessageCheckGotCrlExpired = "Danh sách thu hồi không còn bao phủ thời điểm kiểm tra.";
        public const string MessageCheckCannotGetCrlOrOcsp = "Không có CRL hay OCSP nào xác nhận được trạng thái thu hồi.";

        public const string MessageSigningPDFWork = "Đang ký tài liệu ...";
        public const string MessageSignCertNotOk = "Chứng thư chưa được xác nhận hợp lệ.";
        public const string MessageImageTooLarge = "Ảnh chữ ký quá lớn (tối đa 3,5 MB).";
        /// <summary>
        /// Example: formatting with "ABC" gives "Ký bởi ABC".
        /// </summary>
        public const string MessageSignReasonSign = "Ký bởi {0}";
        public const string MessageSignLocation = "Việt Nam";
        public const string MessageSignSuccess = "Ký thành công.";
        /// <summary>
        /// Example: formatting with "timeout" gives "Ký không thành công: timeout".
        /// </summary>
        public const string MessageSignError = "Ký không thành công: {0}";

        public const string PreviewFontName = "Arial";
        /// <summary>
        /// .NET custom date format: two-digit day and month, four-digit year, then 24-hour time
        /// with seconds.
        /// </summary>
        public const string PreviewDateFormat = "dd/MM/yyyy HH:mm:ss";
        /// <summary>
        /// Culture name for Vietnamese as used in Vietnam, in the language-region form CultureInfo
        /// accepts.
        /// </summary>
        public const string PreviewDateLocale = "vi-VN";
        /// <summary>
        /// A comma and a space, for joining several values into one line.
        /// </summary>
        public const string PreviewOUSepChar = ", ";
        public const string PreviewLabDescription = "Ký bởi: ";
        public const string PreviewLabEmail = "Email: ";
        public const string PreviewLabTime = "Thời gian: ";
        /// <summary>
        /// Sample texts for the signature preview: an individual's name, an organisation name and
        /// values for the other fields.
        /// </summary>
        public const string PreviewNameExIndividual = "Nguyễn Văn A";
        public const string PreviewNameExOrganization = "Công ty ABC";
        public const string PreviewEmailEx = "email@example.com";
        public const string PreviewCnEx = "Tổ chức";
        public const string PreviewOEx = "Phòng ban";
        public const string PreviewOUEx = "Bộ phận";
    }
}
