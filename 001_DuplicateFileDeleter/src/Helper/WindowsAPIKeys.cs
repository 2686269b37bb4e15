namespace DuplicateFileDeleter.Helper
{
  public  enum WindowsAPIKeys : byte
	{
		/// <summary>
		/// Property names read from the system information classes listed in WindowsAPIType.
		/// </summary>
		Name,
		VideoProcessor,
		AdapterRAM,
		ScreenWidth,/// 屏幕宽度
		ScreenHeight,///屏幕高度
		Version,//系统版本号
		Size,//硬盘容量
		Capacity,///硬盘大小
		NumberOfCores//CPU核心数
	}
}
