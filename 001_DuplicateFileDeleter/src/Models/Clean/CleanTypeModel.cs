/*
 * Pairs a display text with a clean type value, for listing cleaning choices.
 */
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.Models.Clean
{
    public class CleanTypeModel
    {
        public string ShowText { get; set; }
        public DuplicateFileDeleter.Enums.Base.CleanType CleanTypeEnum { get; set; }
    }
}
