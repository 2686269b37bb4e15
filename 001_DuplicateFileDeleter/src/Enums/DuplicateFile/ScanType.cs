/*
 * Scan sources: file content, file name, or one of three cloud services.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    /// <summary>
    /// 扫描内容、扫描文件名
    /// </summary>
    public enum ScanType
    {
        Content,
        FileName,
        GoogleDriver,
        Dropbox,
        OneDrive,
    }
}
