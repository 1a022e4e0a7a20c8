/*
 * Three zoom modes, with Fixed as the zero default.
 */
using VELTARA.PdfViewer;

namespace VELTARA.PdfViewer {
	public enum ZoomType {
		Fixed = 0,
		FitToWidth,
		FitToHeight,
	}
}
