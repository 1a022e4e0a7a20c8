/*
 * Every public call reads the whole file into memory, opens it in pdfium under one process-wide
 * lock, runs its work on the document handle and closes it before returning, so no document stays
 * open between calls. Page sizes come straight from the document. Drawing loads one page with a
 * bare form-fill environment, paints into a white GDI+ bitmap whose locked pixels pdfium writes
 * directly, and releases page, form and buffer in reverse order of setup.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace VELTARA.PdfViewer
{
    /// <summary>
    /// Page count, page sizes and page bitmaps of a PDF file, read by pdfium (libpdfium.so next to
    /// the program). Sizes are in PDF points after the page's own /Rotate; a zoom of 1 draws one
    /// pixel per point. Pages are numbered from 1.
    /// </summary>
    internal static class PdfRenderer
    {
        /// <summary>
        /// pdfium's BGRA format code; its byte order matches how GDI+ lays out Format32bppArgb
        /// pixels in memory, so pdfium can write into the bitmap's own buffer.
        /// </summary>
        private const int FPDFBitmap_BGRA = 4;
        private const int FPDF_ANNOT = 0x01;
        /// <summary>Room for FPDF_FORMFILLINFO (its version, then callbacks left empty).</summary>
        private const int FormFillInfoSize = 1024;

        /// <summary>
        /// Guards every pdfium call and the initialized flag, so only one thread uses the library
        /// at a time.
        /// </summary>
        private static readonly object sync = new object();
        private static bool initialized;

        public static int GetPageCount(string path)
        {
            return WithDocument(path, FPDF_GetPageCount);
        }

        /// <summary>Page sizes as shown with the viewer's rotation: width and height swap at 90 and 270 degrees.</summary>
        public static SizeF[] GetPageSizesForRotation(string path, ImageRotation rotation)
        {
            // Example: a 612 x 792 page comes back as 792 x 612 for Rotate90 or Rotate270, and
            // unchanged for Rotate180.
            bool swap = rotation == ImageRotation.Rotate90 || rotation == ImageRotation.Rotate270;
            return WithDocument(path, doc =>
            {
                SizeF[] sizes = new SizeF[FPDF_GetPageCount(doc)];
                for (int i = 0; i < sizes.Length; i++)
                {
                    double width, height;
                    // pdfium returns 0 when a size cannot be read; the message numbers pages from
                    // 1.
                    if (FPDF_GetPageSizeByIndex(doc, i, out width, out height) == 0)
                        throw new InvalidDataException(string.Format("Page {0} of {1} has no size.", i + 1, path));
                    sizes[i] = swap ? new SizeF((float)height, (float)width) : new SizeF((float)width, (float)height);
                }
                return sizes;
            });
        }

        /// <summary>
        /// The page drawn on white at the zoom, not turned by the viewer's rotation, with its
        /// annotations and form fields (signature appearances are form fields, drawn by the form layer).
        /// </summary>
        public static Bitmap RenderPage(string path, int page, float zoom)
        {
            return WithDocument(path, doc =>
            {
                // A form-fill environment with no callbacks: enough for pdfium to draw the fields.
                IntPtr formInfo = Marshal.AllocHGlobal(FormFillInfoSize);
                IntPtr form = IntPtr.Zero;
                IntPtr pdfPage = IntPtr.Zero;
                try
                {
                    // Clears all 256 four-byte words so every callback pointer is null.
                    for (int i = 0; i < FormFillInfoSize; i += 4)
                        Marshal.WriteInt32(formInfo, i, 0);
                    // The first int is the structure's version field; it is set to 1 after the
                    // clearing loop, which would otherwise overwrite it.
                    Marshal.WriteInt32(formInfo, 0, 1);
                    // A zero handle is tolerated: the page is then drawn without the form layer.
                    form = FPDFDOC_InitFormFillEnvironment(doc, formInfo);
                    // pdfium indexes pages from 0, so page 1 loads index 0; a page past the end
                    // gives a zero handle.
                    pdfPage = FPDF_LoadPage(doc, page - 1);
                    if (pdfPage == IntPtr.Zero)
                        throw new ArgumentOutOfRangeException("page", page, "No such page in " + path);
                    // The form hooks must see the page after it loads and before it closes for
                    // fields to be drawn.
                    if (form != IntPtr.Zero)
                        FORM_OnAfterLoadPage(pdfPage, form);
                    // Example: a 612 x 792 point page at zoom 1.5 gives 918 x 1188 pixels; the
                    // floor of 1 keeps GDI+ from rejecting a zero-sized bitmap.
                    int width = Math.Max(1, (int)Math.Round(FPDF_GetPageWidth(pdfPage) * zoom));
                    int height = Math.Max(1, (int)Math.Round(FPDF_GetPageHeight(pdfPage) * zoom));
                    Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    // pdfium paints over the existing pixels without filling a background, so the
                    // white fill gives the page its paper colour.
                    using (Graphics g = Graphics.FromImage(bitmap))
                        g.Clear(Color.White);
                    BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    try
                    {
                        // Wraps the locked memory instead of allocating new memory, using the same
                        // width, height and stride, so drawing lands in the GDI+ bitmap directly.
                        IntPtr pdfBitmap = FPDFBitmap_CreateEx(width, height, FPDFBitmap_BGRA, data.Scan0, data.Stride);
                        FPDF_RenderPageBitmap(pdfBitmap, pdfPage, 0, 0, width, height, 0, FPDF_ANNOT);
                        // Fields, including signature appearances, are drawn on top of the page
                        // content in a second pass.
                        if (form != IntPtr.Zero)
                            FPDF_FFLDraw(form, pdfBitmap, pdfPage, 0, 0, width, height, 0, FPDF_ANNOT);
                        // The wrapper is destroyed before the bits are unlocked, while the memory
                        // it points to is still valid.
                        FPDFBitmap_Destroy(pdfBitmap);
                    }
                    finally
                    {
                        bitmap.UnlockBits(data);
                    }
                    return bitmap;
                }
                finally
                {
                    // Cleanup mirrors setup: form hook, page, then form environment and the info
                    // block, all before WithDocument closes the document.
                    if (pdfPage != IntPtr.Zero)
                    {
                        if (form != IntPtr.Zero)
                            FORM_OnBeforeClosePage(pdfPage, form);
                        FPDF_ClosePage(pdfPage);
                    }
                    if (form != IntPtr.Zero)
                        FPDFDOC_ExitFormFillEnvironment(form);
                    Marshal.FreeHGlobal(formInfo);
                }
            });
        }

        // The names the viewers call.
        public static SizeF[] GetPdfPagesSize(string path, ImageRotation rotation) { return GetPageSizesForRotation(path, rotation); }
        public static SizeF[] GetSizes(string path, ImageRotation rotation) { return GetPageSizesForRotation(path, rotation); }
        public static Bitmap CreatePicture(string path, int page, float zoom) { return RenderPage(path, page, zoom); }
        public static Bitmap RenderPdfPage(string path, int page, float zoom) { return RenderPage(path, page, zoom); }
        public static Bitmap GetPageImage(string path, int page, float zoom) { return RenderPage(path, page, zoom); }

        /// <summary>Opens the file's bytes as a pdfium document (the file is read by .NET, so Mono's path mapping applies) and closes it after.</summary>
        private static T WithDocument<T>(string path, Func<IntPtr, T> action)
        {
            // The file is read before the lock is taken, so disk reads do not hold up other
            // threads.
            byte[] content = File.ReadAllBytes(path);
            lock (sync)
            {
                // The library is initialized once per process, on the first call from any method.
                if (!initialized)
                {
                    FPDF_InitLibrary();
                    initialized = true;
                }
                // The array is pinned because pdfium keeps reading from the buffer until the
                // document is closed, so it is freed only after FPDF_CloseDocument.
                GCHandle pin = GCHandle.Alloc(content, GCHandleType.Pinned);
                try
                {
                    IntPtr doc = FPDF_LoadMemDocument(pin.AddrOfPinnedObject(), content.Length, null);
                    // The viewers treat an unreadable file as the native renderer's access violation.
                    if (doc == IntPtr.Zero)
                        throw new AccessViolationException(string.Format("pdfium cannot open {0} (error {1}).", path, FPDF_GetLastError()));
                    try
                    {
                        return action(doc);
                    }
                    finally
                    {
                        FPDF_CloseDocument(doc);
                    }
                }
                finally
                {
                    pin.Free();
                }
            }
        }

        /// <summary>
        /// The bare name lets the runtime add the platform's library prefix and suffix when
        /// resolving it.
        /// </summary>
        [DllImport("pdfium")]
        private static extern void FPDF_InitLibrary();

        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, [MarshalAs(UnmanagedType.LPStr)] string password);

        [DllImport("pdfium")]
        private static extern uint FPDF_GetLastError();

        [DllImport("pdfium")]
        private static extern void FPDF_CloseDocument(IntPtr document);

        [DllImport("pdfium")]
        private static extern int FPDF_GetPageCount(IntPtr document);

        [DllImport("pdfium")]
        private static extern int FPDF_GetPageSizeByIndex(IntPtr document, int index, out double width, out double height);

        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadPage(IntPtr document, int index);

        [DllImport("pdfium")]
        private static extern void FPDF_ClosePage(IntPtr page);

        [DllImport("pdfium")]
        private static extern double FPDF_GetPageWidth(IntPtr page);

        [DllImport("pdfium")]
        private static extern double FPDF_GetPageHeight(IntPtr page);

        /// <summary>
        /// stride is the number of bytes between the starts of two rows, taken from the locked
        /// bitmap.
        /// </summary>
        [DllImport("pdfium")]
        private static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);

        [DllImport("pdfium")]
        private static extern void FPDFBitmap_Destroy(IntPtr bitmap);

        [DllImport("pdfium")]
        private static extern IntPtr FPDFDOC_InitFormFillEnvironment(IntPtr document, IntPtr formInfo);

        [DllImport("pdfium")]
        private static extern void FPDFDOC_ExitFormFillEnvironment(IntPtr form);

        [DllImport("pdfium")]
        private static extern void FORM_OnAfterLoadPage(IntPtr page, IntPtr form);

        [DllImport("pdfium")]
        private static extern void FORM_OnBeforeClosePage(IntPtr page, IntPtr form);

        [DllImport("pdfium")]
        private static extern void FPDF_FFLDraw(IntPtr form, IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);

        [DllImport("pdfium")]
        private static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
    }
}
