/*
 * Declares the callback signature for handlers that receive PDF processing event arguments.
 */
using VELTARA.Pki.Pdf;

namespace VELTARA.Pki.Pdf {
	public delegate void PdfEventHandler (PdfProcessingEventArgs e);
}
