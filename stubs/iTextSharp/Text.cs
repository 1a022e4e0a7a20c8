// Stand-in for iTextSharp 5, written from the callers, handing on to iTextSharp.LGPLv2.Core and BouncyCastle.
// iTextSharp.text: the rectangle of field positions and signature boxes, and the image and font a signature appearance takes.
extern alias lgpl;
using System.Drawing.Imaging;
using System.IO;
using L = lgpl::iTextSharp.text;

namespace iTextSharp.text
{
    /// <summary>A box in PDF user units: lower-left (Left, Bottom) to upper-right (Right, Top).</summary>
    public class Rectangle
    {
        public Rectangle(float llx, float lly, float urx, float ury)
        {
            Left = System.Math.Min(llx, urx); Right = System.Math.Max(llx, urx);
            Bottom = System.Math.Min(lly, ury); Top = System.Math.Max(lly, ury);
        }
        public Rectangle(float urx, float ury) : this(0, 0, urx, ury) { }
        public Rectangle(Rectangle rect) : this(rect.Left, rect.Bottom, rect.Right, rect.Top) { Rotation = rect.Rotation; }
        internal Rectangle(L.Rectangle r) : this(r.Left, r.Bottom, r.Right, r.Top) { Rotation = r.Rotation; }

        public float Left { get; set; }
        public float Bottom { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Width { get { return Right - Left; } }
        public float Height { get { return Top - Bottom; } }
        public int Rotation { get; set; }

        internal L.Rectangle ToLgpl() { return new L.Rectangle(Left, Bottom, Right, Top); }

        public override string ToString()
        {
            return string.Format("Rectangle: {0}x{1} (rot: {2} degrees)", Width, Height, Rotation);
        }
    }

    /// <summary>An image to put into a signature appearance.</summary>
    public class Image
    {
        internal readonly L.Image Inner;
        private Image(L.Image inner) { Inner = inner; }

        public static Image GetInstance(byte[] imgb) { return new Image(L.Image.GetInstance(imgb)); }
        public static Image GetInstance(string filename) { return GetInstance(File.ReadAllBytes(filename)); }
        public static Image GetInstance(Stream s)
        {
            using (var ms = new MemoryStream()) { s.CopyTo(ms); return GetInstance(ms.ToArray()); }
        }
        /// <summary>A System.Drawing image, handed on as PNG bytes (the format argument is taken as a wish only).</summary>
        public static Image GetInstance(System.Drawing.Image image, ImageFormat format)
        {
            using (var ms = new MemoryStream()) { image.Save(ms, ImageFormat.Png); return GetInstance(ms.ToArray()); }
        }

        public float Width { get { return Inner.Width; } }
        public float Height { get { return Inner.Height; } }
        public void ScaleToFit(float fitWidth, float fitHeight) { Inner.ScaleToFit(fitWidth, fitHeight); }
    }

    /// <summary>A font for the signature appearance's text.</summary>
    public class Font
    {
        public const int NORMAL = 0, BOLD = 1, ITALIC = 2, UNDERLINE = 4, STRIKETHRU = 8, BOLDITALIC = 3;
        internal readonly L.Font Inner;
        public Font(iTextSharp.text.pdf.BaseFont bf, float size) { Inner = new L.Font(bf.Inner, size); }
        public Font(iTextSharp.text.pdf.BaseFont bf, float size, int style) { Inner = new L.Font(bf.Inner, size, style); }
        public float Size { get { return Inner.Size; } }
    }
}
