/*
 * Keeps one process-wide FuncGAConfig, loaded through ConfigManager when the type is first used,
 * and writes it back to its XML file each time IsUsedRemove is set.
 */
using System.Collections.Concurrent;
using System.Xml.Serialization;

namespace DuplicateFileDeleter.BLL.Config
{
    public class FuncGAConfig : IConfig
    {
        [XmlIgnore]
        private static readonly FuncGAConfig _instance;

        [XmlIgnore]
        public static FuncGAConfig Instance
        {
            get { return _instance; }
        }

        private bool _isUsedRemove;
        /// <summary>
        /// 是否已经弹出过删除通知
        /// </summary>
        public bool IsUsedRemove
        {
            get
            {

                return _isUsedRemove;
            }
            set
            {
                _isUsedRemove = value;
                // Saves the shared instance, not this one; while the static constructor is still
                // deserializing, _instance is null, so loading does not write the file back.
                _instance?.Save();
            }
        }

        static FuncGAConfig()
        {
            _instance = ConfigManager.Instance.Load<FuncGAConfig>() ?? new FuncGAConfig();
        }

        public void Save()
        {
            ConfigManager.Instance.Save<FuncGAConfig>(this);
        }
    }
}
