/*
 * Extends the base file record into a tree node linked through Children and Parent. It adds a
 * name, directory and system markers, a category, and a nullable IsFlag whose null is a third
 * state beside true and false.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Base;
using System;
using System.Collections.Generic;

namespace DuplicateFileDeleter.Models.DiskModels
{
    public interface IDiskFile : IFileInfoBase
    {
        String Name { get; set; }

        bool IsDirectory { get; set; }
        int TotalFileCount { get; set; }
        bool IsSystem { get; set; }
        Nullable<bool> IsFlag { get; set; }
        FileCategory FileCategory { get; set; }
        List<DiskFileSystemItem> Children { get; set; }
        DiskFileSystemItem Parent { get; set; }
    }
}
