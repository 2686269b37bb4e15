/*
 * Looks up or builds file scanners by ScanType. Get returns the shared instance the static
 * constructor registered, while Create searches the assembly's types and returns a fresh instance.
 */
using DuplicateFileDeleter.BLL.FileScan;
using DuplicateFileDeleter.Enums.DuplicateFile;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DuplicateFileDeleter.BLL.Factory
{
    /// <summary>
    /// Builds one shared scanner per concrete FileScanner subclass in this assembly,
    /// registered once when the class is first used.
    /// </summary>
    public class FileScannerFactory: ExcuterFactory<FileScanner>
    {
        private static readonly Dictionary<Type, FileScanner> scanners = new Dictionary<Type, FileScanner>();

        static FileScannerFactory()
        {
            Init(scanners);
        }

        public static FileScanner Get(ScanType scanType)
        {
            // Returns null when no scanner has the ScanType and throws InvalidOperationException
            // when more than one does.
            return scanners.SingleOrDefault(o => o.Value.ScanType == scanType).Value;
        }

        public static FileScanner Create(ScanType scanType)
        {
            // Each concrete subclass is instantiated to compare its ScanType; when none matches,
            // type is null and CreateObject throws on objType.FullName.
            var type = GetExcuterTypes().Where(c => { return c.IsClass && c.IsAbstract == false && c.IsSubclassOf(typeof(FileScanner)); }).SingleOrDefault(o => (CreateObject(o) as FileScanner).ScanType == scanType);
            return CreateObject(type) as FileScanner;
        }
    }
}
