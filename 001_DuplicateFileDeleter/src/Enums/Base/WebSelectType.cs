/*
 * Drive choices; OneDrive is 0 and so is the default value.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum WebSelectType
    {
        OneDrive,
        Dropbox,
        GoogleDrive,
        YanDexDrive
    }
}
