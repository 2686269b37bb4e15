/*
 * Decides whether a file extension has a usable default program by trying five lookups in turn.
 * These are the HKCR open command default value, the HKCR UserChoice Progid, the shell's
 * AssocQueryString, the Explorer FileExts OpenWithList and an Appx application install path. The
 * helpers share no state, and each one tries the extension itself and the names with "file" and
 * "_auto_file" appended.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DuplicateFileDeleter.Helper
{
    public static partial class FileAssociationCheckerHelper
    {
        [DllImport("shlwapi.dll", EntryPoint = "AssocQueryString", CharSet = CharSet.Unicode)]
        private static extern int AssocQueryString(AssocF flags, AssocStr str, string pszAssoc, string pszExtra, [Out] StringBuilder pszOut, ref uint pcchOut);

        /// <summary>
        /// 判斷系統是否有該附檔名的實際有效預設程式。
        /// (實測結果發現 AssocQueryString 遇到未設定的附檔名，還是回傳所有系統可安裝的開啟程式，例如 iTunes.url)
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static bool HasRealDefaultProgram(string extension)
        {            
            // The && chain stops at the first lookup that finds a program, so an extension whose
            // open command key has a default value returns true without any P/Invoke call or HKLM
            // read.
            if (getRegAccessDefaultProgram(extension, true) == null &&
                getRegAccessDefaultProgram(extension, false) == null &&
                !hasAssocQueryStringDefaultProgram(extension) &&
                !hasWindowsBuildinDefaultProgram(extension) &&
                !hasStoreMetroappDefaultProgram(extension))
                return false;
            return true;
        }

        /*** 以下為 HasRealDefaultProgram 的子程式：為求方便，將 key 的 GetValue 很多地方都加入檢查 NULL 的判斷 ***/        
        /// <summary>
        /// 開啟 \\HKEY_CLASSES_ROOT\\.EXT\\shell\\open\\command 的 Key，取得回傳 Value
        /// </summary>        
        /// <param name="extension"></param>
        /// <returns></returns>
        private static string getRegAccessDefaultProgram(string extension, bool isDefaultSystem)
        {
            // 可能的 extension：.[ext], [ext]file, [ext]_auto_file
            foreach (string ext in new string[] { extension, extension + "file", extension + "_auto_file" })
            {
                // For ".txt" with isDefaultSystem false, this tries
                // .txt\shell\open\command\UserChoice, then .txtfile\..., then .txt_auto_file\...,
                // and reads the value named Progid.
                RegistryKey regKey = isDefaultSystem ?
                    Registry.ClassesRoot.OpenSubKey(String.Format("{0}\\shell\\open\\command", ext)) :
                    Registry.ClassesRoot.OpenSubKey(String.Format("{0}\\shell\\open\\command\\UserChoice", ext));

                // The first variant whose key opens decides the result, so a missing value there
                // yields null without trying the later variants.
                if (regKey != null)
                    return (string)regKey.GetValue(isDefaultSystem ? "" : "Progid");
            }
            return null;            
        }

        /// <summary>
        /// 使用 AssocQueryString 取得視窗的預設程式
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        private static bool hasAssocQueryStringDefaultProgram(string extension)
        {
            // 可能的 extension：.[ext], [ext]file, [ext]_auto_file
            foreach (string ext in new string[] { extension, extension + "file", extension + "_auto_file" })
            {
                // 判斷檔案是否系統可開啟的預設關聯
                uint length = 65535;
                StringBuilder builder = new StringBuilder((int)length);
                // The buffer holds 65535 characters, and length passes that capacity in. The
                // output text is never read; only the return code matters. Any code other than the
                // one tested below, whether success or another error, counts as a default program.
                int result = AssocQueryString(AssocF.None, AssocStr.Command, ext, "open", builder, ref length);

                // 處理結果
                if (result == unchecked((int)0x80070483))
                    continue;

                return true;
            }
            // Reached only when all three variants returned that code.
            return false;
        }

        /// <summary>
        /// 在視窗的檔案總管的檔案附檔名預設關聯裡面找
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        private static bool hasWindowsBuildinDefaultProgram(string extension)
        {
            // 可能的 extension：.[ext], [ext]file, [ext]_auto_file
            foreach (string ext in new string[] { extension, extension + "file", extension + "_auto_file" })
            {
                // 在視窗的檔案總管的檔案附檔名預設關聯裡面找            
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\" +
                    @"Explorer\FileExts\" + ext + @"\OpenWithList");
                // Every branch of the loop body returns, so only the bare extension is examined
                // here and the suffixed names are never reached.
                if (regKey == null)
                    return false;

                // This lookup counts only if a value named a exists under OpenWithList.
                string defaultProgram = (string)regKey.GetValue("a");
                if (defaultProgram == null)
                    return false;
                
                return true;
            }
            return false;           
        }

        private static bool hasStoreMetroappDefaultProgram(string extension)
        {
            // 可能的 extension：.[ext], [ext]file, [ext]_auto_file
            foreach (string ext in new string[] { extension, extension + "file", extension + "_auto_file" })
            {
                RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(ext);
                if (regKey == null) continue;
                
                // The key's unnamed default value is read as a ProgId and used as an application
                // name under the Appx all-user store.
                string progId = (string)regKey.GetValue("");
                if (progId == null) continue;

                // The second GetValue reads the same default value that is already held in progId.
                RegistryKey appKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Applications\" + (string)regKey.GetValue(""));
                if (appKey == null) continue;
                
                string defaultProgram = (string)appKey.GetValue("PackageInstallPath");
                // Only a present PackageInstallPath counts, and any missing step moves on to the
                // next variant.
                if (defaultProgram == null) continue;

                return true;
            }
            return false;
        }

        /// <summary>
        /// AssocQueryString flags (ASSOCF); None asks for the default lookup.
        /// </summary>
        [Flags]
        private enum AssocF : uint
        {
            None = 0
        }

        /// <summary>
        /// What AssocQueryString returns (ASSOCSTR); Command is the verb's command line.
        /// </summary>
        private enum AssocStr
        {
            Command = 1
        }
    }
}
