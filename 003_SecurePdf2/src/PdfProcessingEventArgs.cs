/*
 * Carries one read-only progress message from Pdf to PdfProcessing handlers.
 */
using System;

namespace SecurePdf2
{
    public class PdfProcessingEventArgs : EventArgs
    {
        private String _mess;
        public String Message { get { return _mess; } }
        public PdfProcessingEventArgs(String message)
        {
            _mess = message;
        }
    }
}
