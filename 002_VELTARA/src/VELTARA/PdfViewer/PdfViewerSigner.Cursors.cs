/*
 * Swaps this control's mouse pointer between the Windows Forms wait cursor and the default cursor.
 */
using System.Windows.Forms;

namespace VELTARA.PdfViewer
{
    public partial class PdfViewerSigner : UserControl
    {
        #region
        void ShowWaitCursor()
        {
            // Setting the control's Cursor only changes the pointer while it is over this control.
            Cursor = Cursors.WaitCursor;
        }
        void ShowDefaultCursor()
        {
            Cursor = Cursors.Default;
        }
        #endregion
    }
}
