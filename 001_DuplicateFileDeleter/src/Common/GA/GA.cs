using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Common.GA
{
    /// <summary>
    /// Shared analytics state and report entry points; all members are static, so every window
    /// reads and writes the same flags.
    /// </summary>
    public static class GA
    {
        private static readonly string ContactEmailAddress;
        private static int ScanCount = 0;
        private static string subDomain;
        private static string channel;
        private static string appVersion;
        private static bool registeredAtStart;
        private static string machineName;
        private static string userProperties;
        private static string appTitle;
        private static string osName;
        private static string softVersion;
        private static string registerCode;
        private static string cpuId;
        private static readonly GaAppInfo gaAppInfo;
        public static int ScanPathCount = 0;
        public static int CloseType = 1;
        public static string StrScanInfo = "";
        public static bool TryWindowClickBuy = false;
        public static bool TryWindowClickRegister = false;
        public static bool isOpenDiscountDlg = false;
        public static bool isBackStageScan = false;
        private static NLog.ILogger logger
           = NLog.LogManager.GetCurrentClassLogger();

        private static long LastSendGaTicks = 0;


        public static GaAppInfo GaAppInfo
        {
            // Always returns null, so callers must handle a null GaAppInfo.
            get { return null; }
        }


        public static bool IsRegistered
        {
            // Always reports true; the private setter discards its value, so assigning it changes
            // nothing.
            get { return true; }
            private set { }
        }

        public static void UpdateGAInfo()
        {
        }

        /// <summary>
        /// Accepts every input, including null and empty strings.
        /// </summary>
        private static bool DataIsValidCompare(string data)
        {
            return true;
        }

        private static void LanguageChanged(object sender, global::DuplicateFileDeleter.Common.Languages.LanguageChangedEventArgs e)
        {

        }


        private static void RegisterChanged(object sender, DllWrapper.Register.RegisterResult e)
        {

        }


        /// <summary>
        /// Synchronized on a static method locks on the GA type, so concurrent calls to this
        /// overload run one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SendGAReport(
            GACategory category,
            GAction action,
            string label = "",
            bool isAsync = true)
        { }


        /// <summary>
        /// This overload is not synchronized, unlike the enum-based one, and its body sends
        /// nothing.
        /// </summary>
        public static void SendGAReport(
            string category,
            string action,
            string label = "",
            bool isAsync = true)
        {
        }

        private static void SendGAReport(int num,
            string action,
            string label,
            string label2 = "",
            bool isAsync = true)
        { }

        public static double GetPhisicalMemory()
        {
      
            // Always returns 0, so any ratio that divides by this value must guard against zero.
            return 0 ;
        }
        

        public static string GetLastPart(Enum enumValue, bool toLower = false)
        {
          
           
            // Always returns null whatever the enum value or toLower flag, so callers must not
            // dereference the result.
            return null;
        }


        public static void SendBuyClickerGA()
        {
        }

        /// <summary>
        /// Every parameter after action is optional; a null dictLabel is accepted because the body
        /// does nothing with it.
        /// </summary>
        public static void SendCoreFuncGA(
            string category,
            string action,
            string funcname = "",
            string eventType = "",
            int stepNum = 0,
            string result_lable = "",
            Dictionary<string, string> dictLabel = null,
            bool isAsync = true)
        {
        }

        public static void SendMultiCoreFuncLabelGAReportAsyn(GACoreFunc coreFunc,
                                                        string eventType,
                                                        int stepNum,
                                                        GACategory category,
                                                        GAction action,
                                                        Dictionary<string, string> labels,
                                                        string result_lable)
        {
        }

        public static void SendMultiLabelGAReportAsyn(GACategory category,
                                                        GAction action,
                                                        Dictionary<string, string> labels)
        {
        }
    }
}
