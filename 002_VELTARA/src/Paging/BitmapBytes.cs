/*
 * Copies a bitmap's raw pixel memory into a new managed byte array, locking the whole image
 * read-only in its own pixel format.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Paging {
	internal static class BitmapBytes {
		public static Byte[] GetPixelBytes(Bitmap bitmap) {
			var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
			var data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, bitmap.PixelFormat);
			var scan0 = data.Scan0;
			// Stride times height keeps row padding bytes; Abs handles a negative stride.
			var length = Math.Abs(data.Stride) * bitmap.Height;
			var bytes = new byte[length];
			Marshal.Copy(scan0, bytes, 0, length);
			bitmap.UnlockBits(data);
			return bytes;
		}
	}
}
