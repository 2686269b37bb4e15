/*
 * Maps a file extension, given with its leading dot, to a SupportPreviewType category: text,
 * video, audio, PDF, Office document or image, with NotSupport for everything else.
 * GetSupportPerviewType does the mapping through a chain of upper-cased comparisons, so the
 * caller's letter case does not matter. SupportTypeDict holds the same extensions grouped by
 * category, keyed by exact spellings. The class keeps no state that changes after type
 * initialization, and nothing has to be called before the method.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using System;
using System.Collections.Generic;
using System.Windows;

namespace DuplicateFileDeleter.BLL.PreviewSupport
{
    /// <summary>
    /// Static because the mapping depends on nothing but the extension passed in, so there is no
    /// instance to create or configure.
    /// </summary>
    public static class PreviewSupport
    {
        /// <summary>
        /// Keyed with the default case-sensitive string comparer, so each spelling counts only as
        /// written. Most extensions appear in both lower and upper case, but some, such as .rmvb,
        /// .mkv or .m4a, are present only in lower case, and .Mp4 matches no key. Ignoring case,
        /// its 33 distinct extensions are exactly the ones the method below tests, in the same
        /// categories.
        /// </summary>
        static readonly Dictionary<string, SupportPreviewType> SupportTypeDict = new Dictionary<string, SupportPreviewType>()
        {
            {".txt",  SupportPreviewType.TxtSupport},
            {".TXT",  SupportPreviewType.TxtSupport},
            {".mp4",  SupportPreviewType.VideoSupport},
            {".MP4",  SupportPreviewType.VideoSupport},
            {".rmvb",  SupportPreviewType.VideoSupport},
            {".mkv",  SupportPreviewType.VideoSupport},
            {".avi",  SupportPreviewType.VideoSupport},
            {".mov",  SupportPreviewType.VideoSupport},
            {".wmv",  SupportPreviewType.VideoSupport},
            {".flv",  SupportPreviewType.VideoSupport},
            {".3gp",  SupportPreviewType.VideoSupport},
            {".m4v",  SupportPreviewType.VideoSupport},
            {".MOV",  SupportPreviewType.VideoSupport},
            {".f4v",  SupportPreviewType.VideoSupport},
            {".swf",  SupportPreviewType.VideoSupport},

            {".ape",  SupportPreviewType.AudioSupport},
            {".wma", SupportPreviewType.AudioSupport},
            {".m4",  SupportPreviewType.AudioSupport},
            {".m4a", SupportPreviewType.AudioSupport},
            {".mp3", SupportPreviewType.AudioSupport},
            {".MP3", SupportPreviewType.AudioSupport},
            {".aac", SupportPreviewType.AudioSupport},

            //PDF
            {".pdf", SupportPreviewType.PDFSupport},
            {".PDF", SupportPreviewType.PDFSupport},

            //office
            {".ppt", SupportPreviewType.OfficeSupport},
            {".pptx", SupportPreviewType.OfficeSupport},
            {".PPT", SupportPreviewType.OfficeSupport},
            {".PPTX", SupportPreviewType.OfficeSupport},
            {".doc", SupportPreviewType.OfficeSupport},
            {".docx", SupportPreviewType.OfficeSupport},
            {".DOC", SupportPreviewType.OfficeSupport},
            {".DOCX", SupportPreviewType.OfficeSupport},

            //图片
            {".JPG", SupportPreviewType.ImageSupport},
            {".jpg", SupportPreviewType.ImageSupport},
            {".JPEG",SupportPreviewType.ImageSupport},
            {".jpeg",SupportPreviewType.ImageSupport},
            {".GIF", SupportPreviewType.ImageSupport},
            {".gif", SupportPreviewType.ImageSupport},
            {".PNG", SupportPreviewType.ImageSupport},
            {".png", SupportPreviewType.ImageSupport},
            {".raw", SupportPreviewType.ImageSupport},
            {".RAW", SupportPreviewType.ImageSupport},
            {".BMP", SupportPreviewType.ImageSupport},
            {".bmp",SupportPreviewType.ImageSupport},
            {".SVG",SupportPreviewType.ImageSupport},
            {".svg",SupportPreviewType.ImageSupport},
            {".WEBP",SupportPreviewType.ImageSupport},
            {".webp",SupportPreviewType.ImageSupport},
            {".tif",SupportPreviewType.ImageSupport},
            {".TIF",SupportPreviewType.ImageSupport},
            {".tiff",SupportPreviewType.ImageSupport},
            {".TIFF",SupportPreviewType.ImageSupport}

        };
        /// <summary>
        /// 获取此文件支持的预览类型
        /// </summary>
        /// <param name="fileExtension"></param>
        /// <returns></returns>
        public static SupportPreviewType GetSupportPerviewType(string fileExtension)
        {
            // Each arm upper-cases the argument and tests it for equality with one literal, and
            // the first match decides. Every literal occurs once, so the order of the arms does
            // not change the answer. Example: ".Mp4" becomes ".MP4" and returns VideoSupport.
            // Matching is whole-string, so "pdf" without its dot, ".m4b", or ".jpg " with a
            // trailing space all return NotSupport. An empty string also falls through to
            // NotSupport. A null argument makes every ?. comparison null against a literal, which
            // is false, so null gives NotSupport instead of throwing.
            return fileExtension?.ToUpper() == ".PDF" ? SupportPreviewType.PDFSupport :
                   fileExtension?.ToUpper() == ".TXT" ? SupportPreviewType.TxtSupport :
                   fileExtension?.ToUpper() == ".MP4" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".RMVB" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".MKV" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".AVI" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".MOV" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".WMV" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".FLV" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".3GP" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".M4V" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".F4V" ? SupportPreviewType.VideoSupport :
                   fileExtension?.ToUpper() == ".SWF" ? SupportPreviewType.VideoSupport :

                   fileExtension?.ToUpper() == ".APE" ? SupportPreviewType.AudioSupport :
                   fileExtension?.ToUpper() == ".WMA" ? SupportPreviewType.AudioSupport :
                   fileExtension?.ToUpper() == ".M4" ? SupportPreviewType.AudioSupport :
                   fileExtension?.ToUpper() == ".M4A" ? SupportPreviewType.AudioSupport :
                   fileExtension?.ToUpper() == ".MP3" ? SupportPreviewType.AudioSupport :
                   fileExtension?.ToUpper() == ".AAC" ? SupportPreviewType.AudioSupport :

                   fileExtension?.ToUpper() == ".PPT" ? SupportPreviewType.OfficeSupport :
                   fileExtension?.ToUpper() == ".PPTX" ? SupportPreviewType.OfficeSupport :
                   fileExtension?.ToUpper() == ".DOC" ? SupportPreviewType.OfficeSupport :
                   fileExtension?.ToUpper() == ".DOCX" ? SupportPreviewType.OfficeSupport :

                   fileExtension?.ToUpper() == ".JPG" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".JPEG" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".GIF" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".PNG" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".BMP" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".SVG" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".WEBP" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".TIF" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".TIFF" ? SupportPreviewType.ImageSupport :
                   fileExtension?.ToUpper() == ".RAW"  ? SupportPreviewType.ImageSupport :

                   SupportPreviewType.NotSupport;

        }
    }
}
