namespace DuplicateFileDeleter.Models.DiskModels
{
    /// <summary>
    /// State of the disk page's check-all filter box: Badge when every file shown is checked.
    /// </summary>
    public enum ComboBoxType
    {
        Badge,
        All,
    }
}
