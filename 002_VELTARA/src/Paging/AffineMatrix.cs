/*
 * Plain mutable struct of six floats laid out as a 2D affine matrix with offsets.
 */
using VELTARA.PdfViewer;

namespace Paging {
	internal struct AffineMatrix {
		public float M11;
		public float M12;
		public float M21;
		public float M22;
		public float OffsetX;
		public float OffsetY;
	}
}
