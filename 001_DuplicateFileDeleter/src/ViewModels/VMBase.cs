using System.Windows;
using NLog;
using TS.MvvmLight;
using TS.MvvmLight.Views;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// ViewModel基类
    /// </summary>
    public abstract class VMBase : ViewModelBase
    {
        /// <summary>
        /// 日志对象, named after the view model's type
        /// </summary>
        protected ILogger _logger;

        /// <summary>
        /// 多语言处理器
        /// </summary>
        public LanguageHelper Language { get; }

        /// <summary>
        /// 页面之间的导航
        /// </summary>
        public NavigationService<PageToken> Navigate { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        protected VMBase()
        {
            // Both helpers come from GetInstance, so every view model shares one language handler
            // and one navigation service instead of holding its own.
            this._logger = LogManager.GetLogger(this.GetType().FullName);
            this.Language = LanguageHelper.GetInstance();
            this.Navigate = NavigationService<PageToken>.GetInstance();
        }
    }
}
