namespace DuplicateFileDeleter.BLL.Config
{
    /// <summary>
    /// Marks a settings class that ConfigManager can load and save.
    /// </summary>
    public interface IConfig
    {
    }
}
