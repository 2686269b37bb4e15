namespace DuplicateFileDeleter.Enums.Common
{
    /// <summary>
    /// Where a link leads; the name is the start of such a link.
    /// </summary>
    public enum JumpType
    {
        Http
    }
}
