namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskScanCmd
    {
        /// <summary>
        /// None is -1, outside the command range. The real commands are numbered 1 to 5.
        /// </summary>
        None = -1,
        Start = 1,//开始
        Pause = 2,//暂停
        Resume = 3,//继续
        Stop = 4,//停止
        Reconnect = 5,//重新链接目的端
    }
}
