/*
 * Progress phases: Started is 0, Progressing 1 and Completed 2.
 */
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [Flags]
    public enum ProgressType : int
    {
        Started,
        Progressing,
        Completed
    }
}
