namespace VELTARA.PdfUpdater
{
    /// <summary>
    /// The states the updater window shows.
    /// </summary>
    public enum Frame
    {
        Checking,
        UpdateInfo,
        AlreadyUpToDate,
        DownloadingSetup,
        InstallUpdates,
        UpdatedSuccessfully,
        Error
    }
}
