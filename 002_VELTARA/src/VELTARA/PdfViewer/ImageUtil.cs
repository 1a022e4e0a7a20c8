using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELTARA.PdfViewer
{
    /// <summary>
    /// Placing, zooming and turning the page picture of the viewers. The page picture stretches its
    /// image (SizeMode Zoom), so resizing it previews a zoom until the page is drawn again.
    /// </summary>
    internal static class ImageUtil
    {
        private const float ZoomRatio = 1.25f;

        /// <summary>Centres the picture in its scrolling panel where the panel is larger, else puts it at the panel's scrolled origin.</summary>
        public static void RecalcPageLocation(ref PictureBox pic)
        {
            Control panel = pic.Parent;
            if (panel == null)
                return;
            ScrollableControl scroller = panel as ScrollableControl;
            Point origin = scroller != null ? scroller.AutoScrollPosition : Point.Empty;
            int x = Math.Max(0, (panel.ClientSize.Width - pic.Width) / 2);
            int y = Math.Max(0, (panel.ClientSize.Height - pic.Height) / 2);
            pic.Location = new Point(origin.X + x, origin.Y + y);
        }

        public static void PictureBoxZoomIn(ref PictureBox pic)
        {
            Resize(ref pic, (int)(pic.Width * ZoomRatio), (int)(pic.Height * ZoomRatio));
        }

        public static void PictureBoxZoomOut(ref PictureBox pic)
        {
            Resize(ref pic, (int)(pic.Width / ZoomRatio), (int)(pic.Height / ZoomRatio));
        }

        /// <summary>Gives the picture its image's own size.</summary>
        public static void PictureBoxZoomActual(ref PictureBox pic)
        {
            if (pic.Image != null)
                Resize(ref pic, pic.Image.Width, pic.Image.Height);
        }

        /// <summary>Turns the image clockwise by the rotation (an <see cref="ImageRotation"/> value); other values leave it.</summary>
        public static void ApplyRotation(ref Image image, int rotation)
        {
            if (image == null)
                return;
            switch ((ImageRotation)rotation)
            {
                case ImageRotation.Rotate90:
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case ImageRotation.Rotate180:
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case ImageRotation.Rotate270:
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }
        }

        private static void Resize(ref PictureBox pic, int width, int height)
        {
            pic.Size = new Size(Math.Max(1, width), Math.Max(1, height));
            RecalcPageLocation(ref pic);
        }
    }
}
