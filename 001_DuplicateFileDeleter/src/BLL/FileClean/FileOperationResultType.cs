namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// What removing one file came to (FileDeleter, FileOperationHelper.MoveToRecyleBin).
    /// </summary>
    public enum FileOperationResultType
    {
        Sucess,
        /// <summary>
        /// The file stays where it is: it is gone already, or could not be removed.
        /// </summary>
        Hold,
        /// <summary>
        /// The target already exists.
        /// </summary>
        Conflict,
        /// <summary>
        /// The file is in use or access to it is denied.
        /// </summary>
        FileOpen,
        /// <summary>
        /// The file was given a new path (NewPath) and needs another try.
        /// </summary>
        CreateNewPath,
        Fail
    }
}
