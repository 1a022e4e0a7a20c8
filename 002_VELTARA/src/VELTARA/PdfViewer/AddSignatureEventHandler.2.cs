/*
 * Delegate for handlers taking a sender and AddSignatureEventArgs.
 */
using VELTARA.PdfViewer;

namespace VELTARA.PdfViewer {
	public delegate void AddSignatureEventHandler(object sender, AddSignatureEventArgs e);
}
