namespace DuplicateFileDeleter.Models.DiskModels
{
    /// <summary>
    /// Which view the disk page shows: the treemap (Main) or the list of a folder (Secondary).
    /// </summary>
    public enum OpViewState
    {
        Main,
        Secondary,
    }
}
