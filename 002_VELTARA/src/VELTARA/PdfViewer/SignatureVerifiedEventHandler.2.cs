/*
 * Delegate for handlers taking a sender and SignatureVerifiedEventArgs.
 */
using VELTARA.PdfViewer;

namespace VELTARA.PdfViewer {
	public delegate void SignatureVerifiedEventHandler(object sender, SignatureVerifiedEventArgs e);
}
