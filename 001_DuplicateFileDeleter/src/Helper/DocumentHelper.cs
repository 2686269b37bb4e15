using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    ///     Convert office documents to images so we can show a preview.
    /// </summary>
    public class DocumentHelper : IDisposable
    {
        #region Static Method

        #region IsSupportOfficePreview IsSupportTextPreview

        /// <summary>
        ///     Determines whether support the specified file name. filename format is:office-rtf-example.doc or example.doc
        /// </summary>
        public static bool IsSupportOfficePreview(string fileName) => true;

        /// <summary>
        ///     Determines whether support the specified file name. filename format is:office-rtf-example.doc or example.doc
        /// </summary>
        public static bool IsSupportTextPreview(string fileName) => true;

        /// <summary>
        ///     Determines whether [is PDF] [the specified file name].
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        ///     <c>true</c> if [is PDF] [the specified file name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPdf(string fileName) => true;

        /// <summary>
        ///     Determines whether [is install office].
        /// </summary>
        /// <param name="installVersion">The install version.</param>
        /// <param name="yearVersion">The year version. 2007,2010,2013,2016</param>
        /// <returns>
        ///     <c>true</c> if [is install office] [the specified install version]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInstallOffice(out string installVersion, out int yearVersion)
        {
            installVersion = null;
            yearVersion = 0;
            return true;
        }
        #endregion
        #region Instance

        /// <summary>
        /// A shared object to lock on for the single instance, so that two threads do not each
        /// create one.
        /// </summary>
        private static readonly object Lock = new object();
        private static DocumentHelper instance;

        /// <summary>
        ///     Gets the instance.
        /// </summary>
        public static DocumentHelper Instance => null;

        #endregion

        #endregion
        #region Constructor

        /// <summary>
        /// One converter process per helper, which Dispose is meant to release.
        /// </summary>
        private Process _process;
         /// <summary>
         /// Runs once, before the first use of any static member. If it throws, the type stays
         /// unusable for the whole process.
         /// </summary>
         static DocumentHelper()
        {
            // Keys are bare extensions without the leading dot, so callers must strip the dot
            // before a lookup. The byte value carries nothing; the dictionary is used as a set.
            TextExtensions = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {"rtf", 0},
                {"txt", 0},
                {"html", 0},
                {"htm", 0}
            };
            // Matching ignores case, so "DOCX" and "docx" are the same key. A duplicate key in
            // this initializer throws when the type is first used.
            OfficeExtensions = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {"doc", 0},
                {"docx", 0},
                {"ppt", 0},
                {"pptx", 0},
                {"xls", 0},
                {"xlsx", 0}
            };
            // Maps the year text to its number, for example "2013" to 2013. It covers the same
            // years listed in the yearVersion parameter of IsInstallOffice.
            OfficeYearVersions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
            {
                {"2007", 2007},
                {"2010", 2010},
                {"2013", 2013},
                {"2016", 2016}
            };
            // Built from the entry assembly's folder, so the converter must ship in an Office
            // subfolder beside the executable. Assembly.GetEntryAssembly() returns null when there
            // is no managed entry point, such as under some test hosts, and this line would then
            // throw.
            ConverterPath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\Office\wordconv.exe";
        }
        #endregion
        #region Methods

        #region GetFirstImage

        /// <summary>
        ///     Gets the first image.
        /// </summary>
        /// <param name="sourcePath">The source path.</param>
        /// <param name="firstImage">The first image.</param>
        /// <param name="milliseconds">The milliseconds.</param>
        public int GetFirstImage(string sourcePath, string firstImage, int milliseconds = 40000)
        {
          return 0;
        }
        #endregion

        private void KillProcessByName()
        {
        }

        #region IDisposable Members

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #endregion
        /// <summary>
        /// These tables are set only in the static constructor and are read-only after that.
        /// </summary>
        static readonly Dictionary<string, byte> TextExtensions;

        static readonly Dictionary<string, byte> OfficeExtensions;

        static readonly Dictionary<string, int> OfficeYearVersions;

        /// <summary>
        /// A full path that includes the file name, not just a folder.
        /// </summary>
        static readonly string ConverterPath;
    }
}
