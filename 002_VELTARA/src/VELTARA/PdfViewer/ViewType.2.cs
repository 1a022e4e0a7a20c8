/*
 * Page layouts; PageNavigation pairs pages differently for Facing and BookView.
 */
namespace VELTARA.PdfViewer
{
    public enum ViewType
    {
        SinglePage,
        Facing,
        BookView,
    }
}
