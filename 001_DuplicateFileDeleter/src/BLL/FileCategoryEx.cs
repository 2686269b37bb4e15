/*
 * Sorts file extensions into categories. The static constructor builds fixed default lists per
 * category and copies them into the editable DictExts. Load can then replace any category whose
 * list is stored in the config database, and Save writes lists back under one key per category.
 * GetFileCategory searches DictExts for an extension. The lists overlap, so the search order
 * decides the result for shared extensions.
 */
using DuplicateFileDeleter.BLL.Filter;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DuplicateFileDeleter.BLL
{
    public static class FileCategoryEx
    {
        #region Public

        #region Property

        private static readonly Dictionary<FileCategory, string> DictLang;
        public static readonly Dictionary<FileCategory, List<string>> _defDictExts;
        private static readonly Dictionary<FileCategory, List<string>> DictDefectiveExts;
        /// <summary>
        /// Working lists, one per category, that Load, Save and GetFileCategory read and change;
        /// they start as copies of the defaults.
        /// </summary>
        public static Dictionary<FileCategory, List<string>> DictExts { get; } = new Dictionary<FileCategory, List<string>>();
        public static Dictionary<FileCategory, List<string>> DefDictExts => _defDictExts;

        #endregion

        #region Load

        /// <summary>
        /// Reads back the lists Save kept (Config.db, key FileType_&lt;category&gt;, "ext|ext").
        /// </summary>
        public static void Load()
        {
            // Every value of FileCategory is tried, including All, Other and Zip, so a stored key
            // for any of them adds that category to DictExts.
            foreach (FileCategory fileCategory in Enum.GetValues(typeof(FileCategory)))
            {
                // When GetValue gives null the category keeps its current list. A stored empty
                // string splits, with empty entries removed, into an empty list, which clears the
                // category.
                var exts = SQLiteConfigHelper.GetValue(Key(fileCategory));
                if (exts != null)
                    DictExts[fileCategory] = exts.Split(new[] { Const.FILE_SUFFIX_DELIMITER }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Keeps the category's list (All: every list) for Load.
        /// </summary>
        public static void Save(FileCategory fileCategory = FileCategory.All)
        {
            // With All every entry is written; with any other value only that category is written,
            // and nothing at all if DictExts has no entry for it.
            foreach (var pair in DictExts.Where(pair => fileCategory == FileCategory.All || pair.Key == fileCategory))
            {
                // Joining with the delimiter that Load splits on lets the list round-trip, as long
                // as no extension contains that delimiter.
                SQLiteConfigHelper.SetValue(Key(pair.Key), string.Join(Const.FILE_SUFFIX_DELIMITER.ToString(), pair.Value));
            }
        }

        /// <summary>
        /// FileCategory.Photo, for example, gives the key FileType_Photo.
        /// </summary>
        private static string Key(FileCategory fileCategory) => "FileType_" + fileCategory;

        #endregion

        #region GetFileCategory

        /// <summary>
        /// The first category of DictExts (Photo, Video, Audio, Document) listing the extension
        /// (with or without its dot, any case); Other when none does. isZip lets the caller mark the
        /// extension as coming from an archive entry.
        /// </summary>
        public static FileCategory GetFileCategory(this string ext, bool isZip = false)
        {
            if (isZip)
                return FileCategory.Zip;
            // ".JPG" becomes "jpg" and null becomes an empty string. Contains compares exactly, so
            // only lowercase stored entries can match.
            var key = (ext ?? string.Empty).TrimStart('.').ToLowerInvariant();
            // The first pair the enumeration yields that lists the key wins. "wav" is in both
            // Video and Audio, and "3gp" is in both Photo and Video, so their category depends on
            // that order.
            foreach (var pair in DictExts)
            {
                if (pair.Value.Contains(key))
                    return pair.Key;
            }
            return FileCategory.Other;
        }

        #endregion

        #region Check

        public static bool Check(FileCategory fileCategory, string exts)
        {
            return true;
        }

        #endregion

        #endregion

        #region Private

        /// <summary>
        /// DictExts starts as a copy of the defaults.
        /// </summary>
        private static void Init()
        {
            // Clearing first lets Init run again to reset to the defaults; without it, Add would
            // throw on the keys already present.
            DictExts.Clear();
            foreach (var pair in _defDictExts)
            {
                // Each list is copied so that edits to DictExts leave _defDictExts unchanged.
                DictExts.Add(pair.Key, new List<string>(pair.Value));
            }
        }

        #endregion

        static FileCategoryEx()
        {
            DictLang = new Dictionary<FileCategory, string> {{FileCategory.Photo, "PhotoStrV5"}, {FileCategory.Video, "VideoStrV5"}, {FileCategory.Document, "DocumentStrV5"}, {FileCategory.Audio, "AudioStrV5"}};
            _defDictExts = new Dictionary<FileCategory, List<string>>
            {
                {
                    FileCategory.Photo,
                    new List<string>
                        {"3fr", "3g2", "3gp", "3gp2", "3gpp", "arw", "bmp", "clpi", "cr2", "crw", "dcr", "deli", "dng", "erf", "gif", "hdp", "heic", "heif", "hevc", "hif", "heics", "heifs", "hevcs", "j2c", "j2k", "jfi", "jfif", "jif", "jnk", "jp2", "jpe", "jpeg", "jpf", "jpg", "kdc", "kdh", "m4v", "mef", "mhp", "mp4v", "mpc", "mpo", "mps", "mpv", "mpv2", "mqv", "mrw", "nef", "nrw", "orf", "pcd", "png", "ppm", "ps", "psd", "ptx", "raf", "ras", "raw", "raw_", "rw2", "rwl", "sr2", "srf", "srw", "tif", "tiff", "t3d", "thm", "thmx", "tst", "vdr", "wdp", "x3f"}
                },
                {
                    FileCategory.Video,
                    new List<string>
                        {"264", "3g2", "3gp", "3gp2", "3gpp", "aac", "ac3", "amr", "apd", "asf", "avc", "avi", "bdm", "bdmv", "clpi", "clp3", "corec", "cpi", "cpi3", "ddp", "dpg", "dts", "dtshd", "dxr", "h264", "hevc", "wav", "iso", "isofsetup", "isosetup", "lrv", "m1v", "m4p", "m4v", "mac", "mdp", "mkv", "mod", "mov", "mp2v", "mp4", "mp4v", "mpeg", "mpg", "mpv", "mpv2", "mqv", "mts", "mtv", "ogm", "ogv", "par", "pbc", "pssd", "pso", "pvr", "qpeg", "rar", "rm", "rmp", "rmvb", "spk", "ss4", "ssi", "str", "ts", "tp0", "tp1", "tpg", "tpv", "track", "trg", "vcd"}
                },
                {
                    FileCategory.Audio,
                    new List<string>
                        {"668", "aa", "aac", "ac3", "acm", "aif", "aifc", "aiff", "amr", "ape", "asf", "audiotrack", "au", "awb", "cda", "dff", "dsf", "ec3", "ecm", "etx", "flac", "m4a", "mp2", "mp3", "mpc", "mpp", "mtm", "mid", "midi", "mka", "mrp", "mzp", "oga", "ogg", "ogx", "rmi", "rmid", "s3m", "snd", "spx", "vox", "wav", "webm", "wma", "wv", "wvp"}
                },
                {
                    FileCategory.Document,
                    new List<string>
                        {"doc", "docx", "fdf", "fo", "fodg", "fodt", "htm", "html", "mdb", "mht", "mhtml", "ods", "odt", "ofd", "pdf", "ppt", "pptx", "rtf", "txt", "wpd", "wps", "xls", "xlsx", "xml", "xmp"}
                }
            };
            DictDefectiveExts = new Dictionary<FileCategory, List<string>>();
            // Must come after _defDictExts is assigned, since Init copies from it.
            Init();
        }
    }
}
