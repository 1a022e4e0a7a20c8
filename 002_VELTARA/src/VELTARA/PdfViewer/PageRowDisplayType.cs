/*
 * Two row display modes, with a single page row as default zero.
 */
using VELTARA.PdfViewer;

namespace VELTARA.PdfViewer {
	public enum PageRowDisplayType {
		SinglePageRow = 0,
		ContinuousPageRows,
	}
}
