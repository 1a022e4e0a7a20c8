/*
 * Chooses between showing one page row or continuous page rows.
 */
namespace VELTARA.PdfViewer
{
    public enum PageRowDisplayType
    {
        SinglePageRow,
        ContinuousPageRows,
    }
}
