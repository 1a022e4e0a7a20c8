/*
 * Three page layouts; PageMath branches on Facing and BookView.
 */
using VELTARA.PdfViewer;

namespace VELTARA.PdfViewer {
	public enum ViewType {
		SinglePage = 0,
		Facing,
		BookView,
	}
}
