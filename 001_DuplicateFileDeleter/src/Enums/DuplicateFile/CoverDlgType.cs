namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    /// <summary>
    /// 覆盖文件夹弹窗类型
    /// </summary>
    public enum CoverDlgType
    {
        /// <summary>
        /// 删除弹窗
        /// </summary>
        DeletedDlg,
        /// <summary>
        /// 打开文件弹窗
        /// </summary>
        OpenFileDlg
    }
}
