/*
 * Contract for reporting a page count and fetching pages by range.
 */
using System;
using System.Collections.Generic;

namespace Paging {
	internal interface IPageSource<T> {
		Int32 GetPageCount();
		IList<T> GetPages(Int32 startIndex, Int32 count);
	}
}
