namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// What a remove dialog removes: the checked similar photos, or all but the checked ones.
    /// </summary>
    public enum RemoveUnit
    {
        SimilarPhoto_RemoveSelect,
        SimilarPhoto_KeepSelect
    }
}
