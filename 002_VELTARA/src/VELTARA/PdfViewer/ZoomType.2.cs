/*
 * Zoom choices: a fixed level, or fitting to width or height.
 */
namespace VELTARA.PdfViewer
{
    public enum ZoomType
    {
        Fixed,
        FitToWidth,
        FitToHeight,
    }
}
