/*
 * Mutable holder for one rendered page's raw pixel bytes and the padding placed around it.
 */
using System.Windows.Forms;

namespace App.ErrorLogging
{
	class PageImage
	{
		byte[] imageData;

		Padding margin;
		public byte[] ImageData
		{
			get => imageData;
			set => imageData = value;
		}

		public Padding Margin
		{
			get => margin;
			set => margin = value;
		}
	}
}
