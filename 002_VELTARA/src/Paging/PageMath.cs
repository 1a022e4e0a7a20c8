/*
 * Pure page-index arithmetic for stepping back, stepping forward and aligning under the three view
 * types, where page parity picks an offset of 0 or 1; SinglePage adds none.
 */
using System;
using VELTARA.PdfViewer;

namespace Paging {
	internal static class PageMath {
		public static int PreviousPageStart(int page, ViewType viewType) {
			var offset = 0;
			if (viewType == ViewType.Facing)
				offset = page % 2 == 0 ? 1 : 0;
			else if (viewType == ViewType.BookView)
				offset = page % 2 == 0 ? 0 : 1;
			if (Math.Max(1, page - offset) == 0 && page == 0)
				return 0;
			// Never below 1; Facing page 4 gives 3, BookView page 3 gives 2.
			return Math.Max(1, page - offset);
		}
		public static int NextPageStart(int page, int pageCount, ViewType viewType) {
			var offset = 0;
			if (viewType == ViewType.Facing)
				offset = page % 2 == 0 ? 1 : 0;
			else if (viewType == ViewType.BookView)
				offset = page == 0 || page % 2 == 0 ? 0 : 1;
			// Past the end the index stays; Facing page 9 of 10 returns 9.
			if (page + offset >= pageCount)
				return page;
			return page + offset;
		}
		public static int AlignToPage(int page, ViewType viewType) {
			var result = page;
			// Facing page 4 gives (4+1)/2-1 = 1; BookView page 3 gives 2.
			if (viewType == ViewType.Facing)
				result = (page + (page % 2 == 0 ? 1 : 0)) / 2 - 1;
			else if (viewType == ViewType.BookView && page > 1)
				result = (page + (page % 2 != 0 ? 1 : 0)) / 2;
			return result;
		}
	}
}
