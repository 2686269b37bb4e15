namespace DuplicateFileDeleter.Common.Bases
{
    /// <summary>
    /// The long-lived workers the program runs under a fixed name.
    /// </summary>
    public enum FixedType
    {
        BackgroundScanManager
    }

    /// <summary>
    /// The fixed names of the program's long-lived workers.
    /// </summary>
    public static class FixedInstanceName
    {
        public static string Get(FixedType type)
        {
            return "DuplicateFileDeleter." + type;
        }
    }
}
