namespace Obremex.QQAlbumBatchDownload.Gather
{
    /// <summary>
    /// A task's stage, from queued to finished or stopped.
    /// </summary>
    public enum GatherStatus
    {
        Prepare,
        Spider,
        Download,
        Over,
        Abort
    }

    /// <summary>
    /// Who may see an album.
    /// </summary>
    public enum AuthMode
    {
        Public,
        Friend,
        QA
    }

    public enum DownloadPlan
    {
        Plan
    }

    public enum DownloadStatus
    {
        Plan,
        Downloading,
        Success,
        Failed
    }
}
