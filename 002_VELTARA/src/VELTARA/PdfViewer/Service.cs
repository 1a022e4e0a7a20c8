/*
 * Defines two read-only event payloads for a PDF viewer: one carries where a signature is placed,
 * the other a verification result code.
 */
using System;

namespace VELTARA.PdfViewer
{

    public class AddSignatureEventArgs : EventArgs
    {
        private int page;
        private int x;
        private int y;
        private int width;
        private int height;
        private int rotation;

        /// <summary>
        /// Stores the arguments unchanged, without range checks; x and y are exposed as Llx and
        /// Lly.
        /// </summary>
        public AddSignatureEventArgs(int page, int x, int y, int width, int height, int rotation)
        {
            this.page = page;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.rotation = rotation;
        }
        public int PageIndex { get { return page; } }
        public int Llx { get { return x; } }
        public int Lly { get { return y; } }
        public int Width { get { return width; } }
        public int Height { get { return height; } }
        public int Rotation { get { return rotation; } }
    }

    public class SignatureVerifiedEventArgs : EventArgs
    {
        private int status;

        /// <summary>
        /// The code attaches no meaning to status and exposes it only through VerifyStatus.
        /// </summary>
        public SignatureVerifiedEventArgs(int status)
        {
            this.status = status;
        }
        public int VerifyStatus { get { return status; } }
    }
}
