/*
 * Delegate signature for handlers receiving a sender and SignatureVerifiedEventArgs.
 */
namespace VELTARA.PdfViewer
{
    public delegate void SignatureVerifiedEventHandler(object sender, SignatureVerifiedEventArgs e);
}
