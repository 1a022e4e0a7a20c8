/*
 * Lazily yields up to count items from start, stopping at the list's end.
 */
using System;
using System.Collections.Generic;

namespace Paging {
	internal static class ListRanges {
		public static IEnumerable<T> Slice<T>(IList<T> source, int start, int count) {
			for (var i = start; i < Math.Min(source.Count, start + count); i++)
				yield return source[i];
		}
	}
}
