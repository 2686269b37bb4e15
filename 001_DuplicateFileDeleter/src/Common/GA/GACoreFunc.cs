/*
 * Core function values; None is 0 and so is the default.
 */
namespace DuplicateFileDeleter.Common.GA
{
    public enum GACoreFunc
    {
        None,
        Duplicate,
        Similar,
        Titlebar,
        Menu,
        Exit,
        SimilarPhoto,

        DiskAnalysis
    }
}
