// Stand-in for DuplicateFileApi.CommonUtil of the native engine's library: the shared UI timing the pages read.
using System.Windows.Forms;

namespace DuplicateFileApi
{
    public static class CommonUtil
    {
        public static class GeneralGlobalSetting
        {
            /// <summary>Milliseconds the pointer rests before a tooltip acts: the system's hover time.</summary>
            public static int TooltipExcuteDelay => SystemInformation.MouseHoverTime;
        }
    }
}
