/*
 * Finds other running processes by name and brings their windows to the front. RunningInstance and
 * ExistProcess look for another process with the current or a given name, and
 * ActivationProcessWindow passes a match to HandleRunningInstance. That method reads the window's
 * show state through GetWindowPlacement. It then either activates the main window directly or
 * searches the desktop for a window of that process whose title contains the application title.
 * Activation restores a minimized window, shows it and calls SetForegroundWindow. Window work
 * happens only when the target runs in the same session as the current process, and explorer is
 * skipped.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using DuplicateFileDeleter.Common;
using NLog;

namespace DuplicateFileDeleter.Helper
{
    public static class MProcessHelper
    {
        static readonly ILogger Log = LogManager.GetCurrentClassLogger();

        #region 获取已运行的其他实例

        /// <summary>
        /// 获取与当前程序同名的其他已运行实例
        /// </summary> 
        /// <returns>进程对象</returns>
        public static Process RunningInstance()
        {
            // Looks up processes with this process's own name and returns the first one whose Id
            // differs, or null when this is the only one.
            Process current = Process.GetCurrentProcess();

            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                // ignore the current process
                if (current.Id != process.Id)
                    return process;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// 判断是否存在其他同名进程
        /// </summary>
        /// <param name="name">进程名称</param>
        public static bool ExistProcess(string name)
        {
            Process current = Process.GetCurrentProcess();
            
            var processes = Process.GetProcessesByName(name);

            // A process counts only when more than one process has the name; a single match makes
            // the method return false without checking it.
            if (processes.Length > 1)
            {
                foreach (Process process in processes)
                {
                    // ignore the current process
                    if (current.Id == process.Id)
                        continue;

                    if (process.ProcessName.ToLower() == name.ToLower())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 强制关闭进程（注意：此方法会比较可怕，建议不到紧急情况下不用此方法）
        /// </summary>
        /// <param name="name"></param>
        public static void KillProcess(string name)
        {
            Process current = Process.GetCurrentProcess();

            // The lambda is true only for the current process's Id; ProcessHelper.Kill decides how
            // that predicate is applied.
            ProcessHelper.Kill(name, process => current.Id == process.Id);
        }

        /// <summary>
        /// 激活进程中对应名称的窗口
        /// </summary>
        /// <param name="name">进程名称</param>
        /// <param name="titleName">窗口名称</param>
        /// <returns>成功标识</returns>
        public static bool ActivationProcessWindow(string name, string titleName)
        {
            // Passing -1 makes HandleRunningInstance read the window's show state itself.
            return ActivationProcessWindow(name, -1, false, titleName);
        }

        /// <summary>
        /// 激活进程中对应名称的窗口
        /// </summary>
        /// <param name="name">进程名称</param>
        /// <param name="winShowModel">窗口显示模式</param>
        /// <param name="activeCurrentProcess">是否激活当前应用程序窗口</param>
        /// <param name="titleName">窗口名称</param>
        /// <returns>成功标识</returns>
        public static bool ActivationProcessWindow(string name, int winShowModel, bool activeCurrentProcess = false, string titleName = "")
        {
            bool bResult = false;

            Process current = Process.GetCurrentProcess();

            var processes = Process.GetProcessesByName(name);

            // Needs more than one process with the name, then handles the first one
            // HandleRunningInstance accepts: the current process when activeCurrentProcess is
            // true, otherwise any other process. When a title is given, the window with that title
            // is activated as well.
            if (processes.Length > 1)
            {
                foreach (Process process in processes)
                {
                    if (activeCurrentProcess)
                    {
                        if (current.Id == process.Id)
                        {
                            // The loop stops at the first process that is handled; when one fails,
                            // the search moves on to the next.
                            if (HandleRunningInstance(process, winShowModel))
                            {
                                if (!string.IsNullOrEmpty(titleName))
                                    ActiveWindow(process, titleName);

                                bResult = true;
                                break;
                            }
                        }
                    }
                    // ignore the current process
                    else if (current.Id != process.Id && process.ProcessName.ToLower() == name.ToLower())
                    {
                        if(HandleRunningInstance(process, winShowModel))
                        {
                            if (!string.IsNullOrEmpty(titleName))
                                ActiveWindow(process, titleName);

                            bResult = true;
                            break;
                        }
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// 使类实例似的运行为实例启动方式
        /// </summary>
        /// <param name="process">进程实例</param>
        /// <returns>成功标识</returns>
        public static bool HandleRunningInstance(Process process)
        {
            return HandleRunningInstance(process, -1);
        }

        /// <summary>
        /// 使类实例似的运行为实例启动方式
        /// </summary>
        /// <param name="process">进程实例</param>
        /// <param name="winShowModel">窗口显示模式</param>
        /// <returns>成功标识</returns>
        public static bool HandleRunningInstance(Process process, int winShowModel)
        {
            // These values match the Win32 show commands returned in WINDOWPLACEMENT.showCmd, with
            // 0 for hidden and 1 for normal.
            const uint SW_HIDE = 0;
            const int SW_SHOWNORMAL = 1;

            //判断是否已有实例运行
            if (process != null)
            {
                #region
                // 窗口显示模式

                if (winShowModel == -1)
                    GetWindowState(process, out winShowModel);

                // A window already in the normal state needs no search by title: it is only brought
                // to the front, and reported as handled when that works.
                if(winShowModel == SW_SHOWNORMAL)
                {
                    return HideWindow(process);
                }

                #endregion

                // The other process's window is searched for by this application's title text,
                // which FindWindowByTitle matches as a substring.
                string title = Program.AppInfo.Title;

                // HideWindow activates the main window here. Only when that fails are the title
                // searches tried, and on that path the method returns false whatever those
                // searches achieve.
                if (!HideWindow(process)) // 隐藏窗口失败
                {
                    // 检测窗口是否显示
                    if (winShowModel == SW_HIDE)
                    {
                        // 激活一个处于隐藏（未显示）状态的窗口
                        ActiveWindow(process, title);
                    }

                    if (!ActiveWindow(process, title))
                    {
                        ActiveWindow(process, Program.AppInfo.Title);
                    }

                    return false;
                }
            }

            // A null process and a successful activation both lead to true.
            return true;
        }

        /// <summary>隐藏窗口</summary>
        /// <param name="process">进程实例</param>
        /// <returns>成功标识</returns>
        public static bool HideWindow(Process process)
        {
            Process current = Process.GetCurrentProcess();

            // Despite its name, this activates the process's main window. explorer is reported as
            // done without any window call, and a process in another session is logged and
            // reported as failed.
            if (process.ProcessName.Equals("explorer", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (current.SessionId == process.SessionId)
                return ActiveWindow(process.MainWindowHandle);
            else
            {
                Log.Info("error HideWindow {0}, {1}", current.SessionId, process.SessionId);
                return false;
            }
        }

        /// <summary>
        /// 获取窗口显示模式
        /// </summary>
        /// <param name="process">进程实例</param>
        /// <param name="winShowModel">窗口显示模式</param>
        /// <returns>成功标识</returns>
        public static bool GetWindowState(Process process, out int winShowModel)
        {
            Process current = Process.GetCurrentProcess();

            // For explorer or a process in another session, winShowModel is set to 0 and false is
            // returned; otherwise the handle overload does the work.
            if (process.ProcessName.Equals("explorer", StringComparison.OrdinalIgnoreCase))
            {
                winShowModel = 0;
                return false;
            }

            if (current.SessionId == process.SessionId)
                return GetWindowState(process.MainWindowHandle, out winShowModel);
            else
            {
                winShowModel = 0;
                Log.Trace("session error " + current.SessionId + "," + process.SessionId + ",  " + process.ProcessName + ":" + process.Id);
                return false;
            }
        }

        /// <summary>
        /// 获取窗口显示模式
        /// </summary>
        /// <param name="hwnd">窗口句柄</param>
        /// <param name="winShowModel">窗口显示模式</param>
        /// <returns>成功标识</returns>
        public static bool GetWindowState(IntPtr hwnd, out int winShowModel)
        {
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
            // GetWindowPlacement needs length set to the structure's size before the call. showCmd
            // then holds the show state, such as 1 for normal, 2 for minimized or 3 for maximized;
            // if the call fails, the zeroed structure leaves 0.
            placement.length = Marshal.SizeOf(placement);
            GetWindowPlacement(hwnd, ref placement);
            winShowModel = placement.showCmd;

            return winShowModel == -1;
        }

        /// <summary>
        /// 激活指定标题名称的窗口 激活一个处于隐藏（未显示）状态的窗口
        /// </summary>
        /// <param name="process">进程实例</param>
        /// <param name="titleName">窗口标题名</param>
        /// <returns>成功标识</returns>
        public static bool ActiveWindow(Process process, string titleName)
        {
            // The result of the title search, IntPtr.Zero when nothing matches, goes straight to
            // ActiveWindow.
            return ActiveWindow(FindWindowByTitle(process.Id, titleName));
        }

        /// <summary>
        /// Walks the top-level windows of the current desktop, since hDesktop is zero, and keeps a
        /// window whose title contains titleName and that belongs to processId. The callback
        /// returns true in both branches, so every window is visited and the last match is the one
        /// kept. An empty titleName matches any window of the process that has a title.
        /// </summary>
        private static IntPtr FindWindowByTitle(int processId, string titleName)
        {
            string title;

            IntPtr hwnd = IntPtr.Zero;

            EnumDesktopWindows(IntPtr.Zero,
                (IntPtr hWnd, int lParam) =>
                {
                    // 获取窗口标题
                    uint length = GetWindowTextLength(hWnd);
                    // The buffer is length + 1 so it has room for the terminating null, and its
                    // capacity is passed as the maximum count.
                    StringBuilder builder = new StringBuilder((int)length + 1);
                    GetWindowText(hWnd, builder, (uint)builder.Capacity);

                    title = builder.ToString();

                    if (!string.IsNullOrEmpty(title) && title.Contains(titleName))
                    {
                        GetWindowThreadProcessId(hWnd, out int windowProcessId);

                        if (processId == windowProcessId)
                        {
                            hwnd = hWnd;

                            return true;
                        }
                    }

                    return true;
                }, 0);

            return hwnd;

        }
        
        /// <summary>激活指定标题名称的窗口</summary>
        /// <param name="hwnd">窗口句柄</param>
        /// <returns>成功标识</returns>
        public static bool ActiveWindow(IntPtr hwnd)
        {
            // SC_RESTORE through WM_SYSCOMMAND restores a minimized window to its former size; a
            // maximized one is left maximized.
            const int WM_SYSCOMMAND = 0x112;
            const int SC_RESTORE = 0xF120;
            if (IsIconic(hwnd))
            {
                Log.Debug("on ActiveWindow, window is minimized");

                // Sent only when the window is minimized, as reported by IsIconic.
                // SendMessage blocks until the target thread processes the message.
                SendMessage(hwnd, WM_SYSCOMMAND, (IntPtr)SC_RESTORE, IntPtr.Zero);
            }

            // SW_SHOW shows the window at its current size and position; ShowWindowAsync posts the
            // request without waiting for the window's thread.
            const int SW_SHOW = 5;

            ShowWindowAsync(hwnd, SW_SHOW);

            // Windows can refuse a foreground switch, in which case SetForegroundWindow returns
            // false, and so does this method.
            return SetForegroundWindow(hwnd);
        }

        #region 引用SDK

        /// <summary>
        /// Callback type for EnumDesktopWindows; returning true continues the enumeration.
        /// </summary>
        private delegate bool EnumDesktopWindowsProc(IntPtr hWnd, int lParam);

        [DllImport("User32.dll", EntryPoint = "GetWindowLong")]
        static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("User32.dll", EntryPoint = "GetWindowTextLength")]
        static extern uint GetWindowTextLength(IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "GetWindowText")]
        static extern uint GetWindowText(IntPtr hWnd, StringBuilder lpString, uint nMaxCount);

        [DllImport("User32.dll", CharSet = CharSet.Auto, EntryPoint = "GetClassName")]
        static extern bool GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("User32.dll", EntryPoint = "ShowWindow")]
        static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll", EntryPoint = "EnumDesktopWindows")]
        static extern bool EnumDesktopWindows(IntPtr hDesktop, EnumDesktopWindowsProc callback, int lParam);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessage(IntPtr hwnd, uint WMSG, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        //设置此窗体为活动窗体（可输入焦点）不设置能有时会出粗
        static extern bool SetForegroundWindow(IntPtr hwnd);

        [DllImport("User32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        //根据窗口标题找到窗口句柄
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll", EntryPoint = "GetWindowThreadProcessId")]
        static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, out int processId);

        [DllImport("User32.dll", EntryPoint = "GetWindowPlacement")]
        static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("User32.dll", EntryPoint = "FindWindowEx", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        
        [DllImport("User32.dll", EntryPoint = "IsWindowVisible")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        //定义边框
        private struct RECT
        {
            /// <summary>
            /// Sequential int fields that follow the Win32 RECT layout, used for rcNormalPosition.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private struct POINTAPI
        {
            public int X;
            public int Y;
        }

        //定义窗口的参数
        private struct WINDOWPLACEMENT
        {
            /// <summary>
            /// Field order and int sizes follow the Win32 WINDOWPLACEMENT layout so the structure
            /// can be passed by ref; length has to be set to its marshaled size before each call.
            /// </summary>
            public int length;
            public int flags;
            public int showCmd;
            public POINTAPI ptMinPosition;
            public POINTAPI ptMaxPosition;
            public RECT rcNormalPosition;
        }

        #endregion
    }
}
