using System.Collections.Specialized;
using System.Configuration;

namespace DuplicateFileDeleter.Properties
{
    /// <summary>
    /// User settings of the disk analysis, kept in the user's config file between runs.
    /// </summary>
    public sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>Clean mode the move-to choice starts from: 1 = move to a folder, else recycle bin.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int CleanTypeDir { get => (int)this[nameof(CleanTypeDir)]; set => this[nameof(CleanTypeDir)] = value; }

        /// <summary>Clean mode chosen on the disk page (32-bit process).</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int DiskCleanType { get => (int)this[nameof(DiskCleanType)]; set => this[nameof(DiskCleanType)] = value; }

        /// <summary>Clean mode chosen on the disk page (64-bit process).</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int DiskCleanTypeX64 { get => (int)this[nameof(DiskCleanTypeX64)]; set => this[nameof(DiskCleanTypeX64)] = value; }

        /// <summary>What the disk page scans: DiskTypeStatus.All (all drives) or chosen folders.</summary>
        [UserScopedSetting, DefaultSettingValue("4")]
        public int DiskSelectType { get => (int)this[nameof(DiskSelectType)]; set => this[nameof(DiskSelectType)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int IgnoreColsedImage { get => (int)this[nameof(IgnoreColsedImage)]; set => this[nameof(IgnoreColsedImage)] = value; }

        /// <summary>Above 0, one-click clean also checks the older dated folders of known programs.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int CleanShortFormatCount { get => (int)this[nameof(CleanShortFormatCount)]; set => this[nameof(CleanShortFormatCount)] = value; }

        /// <summary>True: scan the folders in DiskSelectedDirs; false: scan all drives.</summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DiskIsDirSelect { get => (bool)this[nameof(DiskIsDirSelect)]; set => this[nameof(DiskIsDirSelect)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsUseLockException { get => (bool)this[nameof(IsUseLockException)]; set => this[nameof(IsUseLockException)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CleanIsExplore { get => (bool)this[nameof(CleanIsExplore)]; set => this[nameof(CleanIsExplore)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DiskIsPreviewOpen { get => (bool)this[nameof(DiskIsPreviewOpen)]; set => this[nameof(DiskIsPreviewOpen)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ThumbTipsIsOpen { get => (bool)this[nameof(ThumbTipsIsOpen)]; set => this[nameof(ThumbTipsIsOpen)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CleanCheckCapacityIsOpen { get => (bool)this[nameof(CleanCheckCapacityIsOpen)]; set => this[nameof(CleanCheckCapacityIsOpen)] = value; }

        /// <summary>Folder the move-to clean mode moves items into.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string CleanMoveToPath { get => (string)this[nameof(CleanMoveToPath)]; set => this[nameof(CleanMoveToPath)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string CleanSelectPath { get => (string)this[nameof(CleanSelectPath)]; set => this[nameof(CleanSelectPath)] = value; }

        /// <summary>Folders the all-drives scan leaves out.</summary>
        [UserScopedSetting]
        public StringCollection DiskIgnoreDir { get => (StringCollection)this[nameof(DiskIgnoreDir)] ?? (DiskIgnoreDir = new StringCollection()); set => this[nameof(DiskIgnoreDir)] = value; }

        /// <summary>Folders the folder scan analyses.</summary>
        [UserScopedSetting]
        public StringCollection DiskSelectedDirs { get => (StringCollection)this[nameof(DiskSelectedDirs)] ?? (DiskSelectedDirs = new StringCollection()); set => this[nameof(DiskSelectedDirs)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DiskPreviewHotKey { get => (string)this[nameof(DiskPreviewHotKey)]; set => this[nameof(DiskPreviewHotKey)] = value; }

        /// <summary>Bytes that must stay free on the target before items are cleaned one by one.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public long MiniCapacity { get => (long)this[nameof(MiniCapacity)]; set => this[nameof(MiniCapacity)] = value; }
    }
}
