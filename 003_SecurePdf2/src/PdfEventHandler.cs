namespace SecurePdf2
{
    /// <summary>
    /// Receives Pdf's progress messages.
    /// </summary>
    public delegate void PdfEventHandler(PdfProcessingEventArgs e);
}
