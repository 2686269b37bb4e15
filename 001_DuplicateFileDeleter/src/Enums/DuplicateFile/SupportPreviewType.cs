namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum SupportPreviewType
    {
        /// <summary>
        /// None is last, so it is not the default value; a zeroed field reads as TxtSupport.
        /// </summary>
        TxtSupport,
        VideoSupport,
        AudioSupport,
        PDFSupport,
        OfficeSupport,
        ImageSupport,
        None,
        /// <summary>
        /// The name PreviewSupport gives None: no preview for this extension.
        /// </summary>
        NotSupport = None
    }
}
