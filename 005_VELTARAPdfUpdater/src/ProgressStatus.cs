namespace VELTARA.PdfUpdater
{
    /// <summary>
    /// Kind of a progress report: None for a plain status line.
    /// </summary>
    public enum ProgressStatus
    {
        None
    }
}
