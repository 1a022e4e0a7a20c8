/*
 * Delegate signature for handlers receiving a sender and AddSignatureEventArgs.
 */
namespace VELTARA.PdfViewer
{
    public delegate void AddSignatureEventHandler(object sender, AddSignatureEventArgs e);
}
