// Stand-in for the outside TS.Utility helpers the monitor settings call: UI-thread run (GlobalWpfMgr), the
// registry values shared with the monitor and a number test (ViuCommClass), the foreground-scan flag
// (GlobalUserInfo), a file/folder test (InitialApp) and the error message (GlobalInitial).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using Microsoft.Win32;
using NLog;

namespace TS.Utility
{
    public static class GlobalWpfMgr
    {
        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void DispatcherExecuteNow(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }
    }

    public static class ViuCommClass
    {
        /// <summary>Writes a value under HKEY_CURRENT_USER\Software\(program name).</summary>
        public static void SetRegPublicPathInfo(string name, string value)
        {
            string program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + program))
            {
                key.SetValue(name, value);
            }
        }

        public static bool IsNumeric(string text, NumberStyles styles)
        {
            return decimal.TryParse(text, styles, CultureInfo.CurrentCulture, out _);
        }
    }

    public class GlobalUserInfo
    {
        public static GlobalUserInfo Instance { get; } = new GlobalUserInfo();

        /// <summary>A scan runs in the foreground.</summary>
        public bool IsScanHaveFocus { get; set; }
    }

    public static class InitialApp
    {
        /// <summary>Whether a folder (Directory) or a file (any other attribute) exists at the path.</summary>
        public static bool CheckFileIsExit(string path, FileAttributes attributes)
        {
            return (attributes & FileAttributes.Directory) != 0 ? Directory.Exists(path) : File.Exists(path);
        }
    }

    public static class GlobalInitial
    {
        /// <summary>Logs the error and shows its message.</summary>
        public static void ShowException(Exception e)
        {
            LogManager.GetCurrentClassLogger().Error(e);
            MessageBox.Show(e.Message);
        }
    }
}
