/*
 * Byte-backed set of names matching WMI classes such as Win32_Processor and Win32_OperatingSystem.
 */
namespace DuplicateFileDeleter.Helper
{
   public enum WindowsAPIType : byte
	{
		Win32_PhysicalMemory,
		Win32_Processor,
		win32_DiskDrive,
		Win32_ComputerSystemProduct,
		Win32_DesktopMonitor,//屏幕大小，分辨率
		Win32_VideoController,//显卡信息
		Win32_OperatingSystem,//操作系统位数
	}
}
