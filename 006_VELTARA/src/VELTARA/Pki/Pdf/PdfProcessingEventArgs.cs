/*
 * Event data carrying one text message, which is set once in the constructor and exposed read-only
 * through Message.
 */
using System;

namespace VELTARA.Pki.Pdf
{
    public class PdfProcessingEventArgs : EventArgs
    {
        private readonly string message;
        public PdfProcessingEventArgs(string message)
        {
            this.message = message;
        }
        public string Message
        {
            get
            {
                return this.message;
            }
        }
    }
}
