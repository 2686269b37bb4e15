/*
 * Flags enum of pages. Because Home is zero, HasFlag(Home) is always true.
 */
using System;

namespace DuplicateFileDeleter.Models
{
    [Flags]
    public enum PageToken : byte
    {
        Home = 0,
        Scan = 1,
        SimilarImage = 2
    }
}
