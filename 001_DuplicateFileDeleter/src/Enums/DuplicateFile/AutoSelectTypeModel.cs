namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    /// <summary>
    /// The tags say "creation time" and "modified time"; UnAllSelect clears every selection.
    /// </summary>
    public enum AutoSelectTypeModel
    {
        /// <summary>
        /// 新建时间
        /// </summary>
        AutoSelectNew,
        /// <summary>
        /// 修改时间
        /// </summary>
        AutoSelectOld,
        /// <summary>
        /// 全部不选
        /// </summary>
        UnAllSelect
    }
}
