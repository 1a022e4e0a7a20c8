/*
 * Renders a window of PDF pages into rows of PageImage for a column layout. GetPages turns a row
 * index into one-based page numbers, then renders, rotates and pads each page before grouping the
 * images into rows. The page count is read from the file once and cached. Book view puts page 1
 * alone in the first row and shifts later windows back by one page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using VELTARA.PdfViewer;

namespace App.ErrorLogging
{
	class PageRowProvider
		: IPageSource<IEnumerable<PageImage>>
	{
		string filePath;

		int maxFirstCount;

		readonly bool countInRows;

		RenderOptions options;

		/// <summary>
		/// -1 marks the count as not yet loaded; GetPageCount fills it on first use.
		/// </summary>
		int pageCount = -1;

		public PageRowProvider(string filePath, int maxFirstCount,
			RenderOptions options, bool countInRows)
		{
			this.filePath = filePath;
			this.maxFirstCount = maxFirstCount;
			this.options = options;
			this.countInRows = countInRows;
		}

		public RenderOptions Options
		{
			get => options;
			private set => options = value;
		}

		public int GetPageCount()
		{
			if (pageCount == -1)
				pageCount = PdfRenderer.GetPageCount(filePath);
			return pageCount;
		}

		public IList<IEnumerable<PageImage>> GetPages(int start,
			int count)
		{
			var columns = Options.Columns;
			var viewType  = Options.ViewType;
			// Converts a zero-based row index to a one-based first page: start 2 with 3 columns
			// gives page 7.
			start      = start * columns + 1;
			if (countInRows)
				count  *= columns;

			// The first book-view window is capped by maxFirstCount, and later windows start one
			// page earlier to make up for page 1 sitting alone.
			if (viewType == ViewType.BookView)
			{
				if (start == 1)
					count =
						System.Math.Min(
							maxFirstCount,
							countInRows ? 1 + columns : count
						);
				else
					start--;
			}

			var lastPage = System.Math.Min(
				GetPageCount(),
				start + count - 1
			);
			var rows = new List<IEnumerable<PageImage>>();
			var row = new List<PageImage>(columns);
			var offset = viewType == ViewType.BookView ? 1 : 0;
			for (var page = System.Math.Min(GetPageCount(), start);
				page <= System.Math.Min(GetPageCount(), System.Math.Max(start, lastPage));
				page++)
			{
				var margin = new Padding(0, 0, (int) Options.Gap, 0);
				using (var bitmap = PdfRenderer.RenderPage(filePath,
					       page, Options.Zoom))
				{
					if (Options.Rotation != ImageRotation.None)
					{
						var rotateFlip = RotateFlipType.Rotate90FlipNone;
						if (Options.Rotation != ImageRotation.Rotate90)
							rotateFlip = Options.Rotation == ImageRotation.Rotate180
								? RotateFlipType.Rotate180FlipNone
								: RotateFlipType.Rotate270FlipNone;
						bitmap.RotateFlip(rotateFlip);
					}

					// The right gap is dropped on book-view page 1 and wherever page plus offset
					// is even, which means odd pages in book view and even pages otherwise.
					if (page == 1 && viewType == ViewType.BookView ||
					    (page + offset) % 2 == 0)
						margin.Right = 0;
					var image = new PageImage();
					image.ImageData = BitmapHelper.GetPixelBytes(bitmap);
					image.Margin = margin;
					if (viewType == ViewType.BookView && page == 1)
					{
						rows.Add(new[] {image});
						continue;
					}

					row.Add(image);
				}

				if (row.Count % columns == 0 || page == lastPage)
				{
					rows.Add(row);
					if (page == lastPage)
					{
						// A partial final row has all padding removed from its last image.
						if (row.Count % columns != 0)
							row[row.Count - 1].Margin = new Padding(0);
					}

					if (page < lastPage)
						row = new List<PageImage>(columns);
				}
			}

			return rows;
		}
	}
}
