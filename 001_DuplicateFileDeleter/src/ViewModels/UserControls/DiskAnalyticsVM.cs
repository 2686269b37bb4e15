using System.Windows;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// 磁盘数据分析
    /// </summary>
    public class DiskAnalyticsVM : PageVMBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DiskAnalyticsVM()
        {
           
        }
    }
}
