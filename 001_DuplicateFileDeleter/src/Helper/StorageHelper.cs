/*
 * Reports memory figures for the machine and the current process. Installed RAM is read through
 * WMI, and total and available RAM through the VisualBasic ComputerInfo class. Process figures
 * come from Process. Sizes are scaled with the KB/MB/GB constants using integer division, so every
 * result is truncated rather than rounded.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using Microsoft.VisualBasic.Devices;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// 存储帮助类
    /// </summary>
    public class StorageHelper
    {
        /// <summary>
        /// 物理内存大小（返回单位GB）
        /// </summary>
        /// <returns></returns>
        public static long GetPhisicalMemory()
        {
            using (ManagementClass mc = new ManagementClass("Win32_PhysicalMemory"))
            {
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    // Sums Capacity over every memory module, skipping null or DBNull values. Two
                    // 8 GiB modules give 17179869184 / 1073741824 = 16, and 12.5 GiB would come
                    // out as 12.
                    return moc.Cast<ManagementObject>().Select(mo => mo.GetPropertyValue("Capacity")).Where(capacity => capacity != null && Convert.IsDBNull(capacity) == false).Sum(capacity => Convert.ToInt64(capacity)) / GB;
                }
            }
        }

        //1024的整数倍
        const long KB = 1024;
        const long MB = KB * KB;
        const long GB = KB * KB * KB;
        
        //总物理内存（返回单位B）
        public static ulong GetTotalPhysicalMemory()
        {
            ComputerInfo computerInfo = new ComputerInfo();
            // Converts through a string into ulong, giving the size in bytes.
            return ulong.Parse(computerInfo.TotalPhysicalMemory.ToString());
        }
        
        //总物理内存（返回单位MB）
        public static double GetTotalPhysicalMemoryByG()
        {
            // The ulong byte count divided by MB is truncated before it becomes a double:
            // 17179869184 bytes gives 16384.
            return GetTotalPhysicalMemory() / MB;
        }

        //获得可用内存（返回单位B）
        public static ulong GetAvailablePhysicalMemory()
        {
            ComputerInfo computerInfo = new ComputerInfo();
            return ulong.Parse(computerInfo.AvailablePhysicalMemory.ToString());
        }


        //总的占用内存
        public static ulong GetUesagePhysicalMemory()
        {
            // Uses two separate ComputerInfo reads, so the figure is the in-use byte count at
            // roughly that moment.
            return GetTotalPhysicalMemory() - GetAvailablePhysicalMemory();
        }

        //当前进程的内存情况
        public static long GetCurrentProgressMemory()
        {
            Process currentProcess = Process.GetCurrentProcess();
            
            // Logs the working set in MB, the processor times, and the virtual memory size in
            // bytes.
            NLog.LogManager.GetLogger(typeof(StorageHelper).FullName).Info("当前程序的内存信息：{0} MB(TotalProcessorTime={1}, UserProcessorTime={2},VirtualMemorySize={3})"
                , currentProcess.WorkingSet64 / MB
                , currentProcess.TotalProcessorTime
                , currentProcess.UserProcessorTime
                , currentProcess.VirtualMemorySize64
                );

            // Returns the working set in whole MB; 157286400 bytes gives 150.
            return currentProcess.WorkingSet64 / MB;
        }
    }
}
