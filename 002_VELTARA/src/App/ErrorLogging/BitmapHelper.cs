/*
 * Copies a bitmap's raw pixel memory into a managed byte array by locking the whole image in its
 * own pixel format and releasing the lock after the copy.
 */
namespace App.ErrorLogging
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Script.Serialization;
    using System.Windows.Forms;
    using iTextSharp.text.pdf;
    using VELTARA.PdfViewer;

    internal static class BitmapHelper
    {
        public static byte[] GetPixelBytes(Bitmap bitmap)
        {
            Rectangle area = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData data = bitmap.LockBits(area, ImageLockMode.ReadWrite, bitmap.PixelFormat);
            IntPtr scan0 = data.Scan0;
            // The stride's magnitude includes each row's padding, so a 10-pixel 24bpp row of 30
            // bytes padded to a stride of 32, with height 5, gives 160 bytes.
            int length = Math.Abs(data.Stride) * bitmap.Height;
            byte[] bytes = new byte[length];
            Marshal.Copy(scan0, bytes, 0, length);
            bitmap.UnlockBits(data);
            return bytes;
        }
    }
}
