/*
 * Public quarter-turn image rotations, underlying values 0 to 3 in angle order.
 */
namespace VELTARA.PdfViewer
{
    public enum ImageRotation
    {
        None,
        Rotate90,
        Rotate180,
        Rotate270,
    }
}
