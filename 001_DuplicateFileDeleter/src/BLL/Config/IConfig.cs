namespace DuplicateFileDeleter.BLL.Config
{
    /// <summary>
    /// Marks a settings class that ConfigManager loads and saves, each type in a file of its own.
    /// </summary>
    public interface IConfig
    {
    }
}
