/*
 * Maps zero-based page indexes to neighbouring pages and spread numbers for three layouts: single
 * pages, facing pairs 0-1, 2-3, and book view, where page 0 stands alone and pairs are 1-2, 3-4.
 */
namespace App.ErrorLogging
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using VELTARA.PdfViewer;

    internal static class PageNavigation
    {
        public static int GetPreviousPage(int pageIndex, ViewType viewType)

        {
            int step = 1;
            if (viewType == ViewType.Facing)
            {
                step = pageIndex % 2 == 0 ? 2
                    : 3;
            }
            else if (viewType == ViewType.BookView) {
                step = pageIndex % 2 == 0 ? 3 : 2;
            }
            // Only page 0 yields -1, and any other index is clamped to 0; for example, Facing
            // index 5 steps back 3 to 2.
            if (Math.Max(0, pageIndex - step) == 0 && pageIndex == 0)
            {
                return -1;
            }
            return Math.Max(0, pageIndex - step);
        }

        public static int GetNextPage(int pageIndex, int pageCount, ViewType viewType)

        {
            int step = 1;
            if (viewType == ViewType.Facing)
            {
                step = pageIndex % 2 == 0 ? 2
                    : 1;
            }
            else if (viewType == ViewType.BookView) {
                step = pageIndex == 0 || pageIndex % 2 == 0 ? 1 : 2;
            }
            // Returns -1 instead of an index at or past pageCount; for example, Facing index 4 of
            // 6 pages would reach 6.
            if (pageIndex + step >= pageCount)
            {
                return -1;
            }
            return pageIndex + step;
        }

        public static int GetSpreadIndex(int pageIndex, ViewType viewType)
        {
            int spread = pageIndex;
            if (viewType == ViewType.Facing)
            {
                spread = (pageIndex + (pageIndex % 2 == 0 ? 3
                    : 1)) / 2 - 1;
            }
            else if (viewType == ViewType.BookView && pageIndex > 0)
            {
                // In book view, pages 1 and 2 map to spread 1 and pages 3 and 4 to spread 2.
                spread = (pageIndex + (pageIndex % 2 == 0 ? 0
                    : 1)) / 2;
            }
            return spread;
        }
    }
}
