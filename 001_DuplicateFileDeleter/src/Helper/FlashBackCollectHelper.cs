/*
 * Builds one shared FlashBackCollect in the static constructor, which runs once before the class
 * is first used. It passes in an NLog-backed logger, an analytics reporter and two exception
 * callbacks.
 */
using System;
using TS.Common.FlashBack;
using static TS.Common.FlashBack.FlashBackCollect;

namespace DuplicateFileDeleter.Helper
{
    public class FlashBackCollectHelper
    {
        #region 声明变量及构造函数

        /// <summary>
        /// Static readonly, so it is assigned only once, in the static constructor, and lives for
        /// the whole process.
        /// </summary>
        static readonly FlashBackCollect flashBackCollect;
        static FlashBackCollectHelper()
        {
            flashBackCollect = new FlashBackCollect(310, new FlashBackLog(), 41426, new FlashGAManager(), OnUnhandledException, OnUnobservedTaskException);
        }
        #endregion
        static void OnUnhandledException(Exception exception)
        {
        }

        static void OnUnobservedTaskException(Exception exception)
        {
        }

        public static void CloseProgram()
        {
        }

        public static void StartProgram()
        {
        }
    }
}
