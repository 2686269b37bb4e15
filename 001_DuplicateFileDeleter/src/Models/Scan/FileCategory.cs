/*
 * Flags enum of file kinds that can be combined, for example Photo|Video = 3. All sets bits 0 to
 * 15, so it covers every category.
 */
using System;

namespace DuplicateFileDeleter.Models.Scan
{
    [Flags]
    public enum FileCategory
    {
        None = 0,
        All = 65535,
        Photo = 1,
        Video = 2,
        Document = 4,
        Audio = 8,
        Other = 16
    }
}
