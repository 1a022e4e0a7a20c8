/*
 * Four rotation steps in quarter turns, numbered 0 to 3.
 */
using VELTARA.PdfViewer;

namespace VELTARA.PdfViewer {
	public enum ImageRotation {
		None = 0,
		Rotate90,
		Rotate180,
		Rotate270,
	}
}
