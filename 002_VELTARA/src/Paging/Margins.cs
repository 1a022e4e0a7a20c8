/*
 * Mutable struct of four integer edges: left, top, right, bottom.
 */
using System;
using VELTARA.PdfViewer;

namespace Paging {
	internal struct Margins {
		public Int32 Left;
		public Int32 Top;
		public Int32 Right;
		public Int32 Bottom;
	}
}
