/*
 * Page dimensions with separate vertical and horizontal margins, read-only from outside.
 */
using System.Drawing;

namespace App.ErrorLogging
{
	class PageMetrics
	{
		SizeF size;

		float verticalMargin;

		float horizontalMargin;

		public PageMetrics(SizeF size, float verticalMargin,
			float horizontalMargin)
		{
			this.size = size;
			this.verticalMargin = verticalMargin;
			this.horizontalMargin = horizontalMargin;
		}

		public SizeF Size
		{
			get => size;
			private set => size = value;
		}

		public float VerticalMargin
		{
			get => verticalMargin;
			private set => verticalMargin = value;
		}

		public float HorizontalMargin
		{
			get => horizontalMargin;
			private set => horizontalMargin = value;
		}

		/// <summary>
		/// Each margin is added once, not per side: a 100x200 size with vertical margin 10 and
		/// horizontal margin 4 gives 104x210.
		/// </summary>
		public SizeF PaddedSize =>
			new SizeF(Size.Width + horizontalMargin,
				Size.Height + verticalMargin);
	}
}
