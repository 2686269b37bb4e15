/*
 * Exposes OneDrive login, folder listing, scanning, thumbnails and deletion through one lazily
 * created instance, forwarding each call to the static OneDriveHttpClass methods. During a scan,
 * the HTTP layer pushes file batches back through OnAnalysisFileInfoAction, and this class raises
 * them as events. StartScan and StopScan keep its own stop flag and OneDriveHttpClass.IsStopScan
 * in step.
 */
using System;
using System.Collections.Generic;
using CYSAREX.Common.Type;
using CYSAREX.HttpDrive.Type;

namespace CYSAREX.HttpDrive
{
    // OneDrive包装类
    public class OneDriveWrapper
    {
        private static OneDriveWrapper _instance = null;
        private static object _instanceLock = new object();
        /// <summary>
        /// 返回会话实例
        /// </summary>
        public static OneDriveWrapper Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Double-checked locking: the outer test skips the lock once the instance
                    // exists, and the inner test stops two threads that both saw null from
                    // creating two instances.
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                            _instance = new OneDriveWrapper();
                    }
                }
                return _instance;
            }
        }

        private OneDriveWrapper()
        {

        }

        private string _userEmail;


        /// <summary>
        /// 录像分析后的事件
        /// </summary>
        public event Action<List<DriveFileInfo>> AnalysisDriveFileInfoEventAction;
        /// <summary>
        /// 扫描
        /// </summary>
        public event Action<int> ScanDriveStatesEventAction;


        /// <summary>
        /// 登录的邮箱账户
        /// </summary>
        public string UserEmail
        {
            get { return _userEmail; }
            set
            {
                if (value != _userEmail)
                {
                    _userEmail = value;
                }
            }
        }

        /// <summary>
        /// 获取文件夹列表
        /// </summary>
        public List<DriveDireInfo> GetDriveDireList(string id, out CloudStateType type)
        {
            return OneDriveHttpClass.GetFolderInfo(id, out type);
        }

        /// <summary>
        /// login
        /// </summary>
        /// <returns></returns>
        public bool LoginOneDrive()
        {
            // Blocks until the browser sign-in finishes, fails or times out.
            if (CloudStateType.CloudLoginSuccess != OneDriveHttpClass.OneDriveLogin())
            {
                return false;
            }
            // Makes up to two attempts to read the mail address. If both lack it, UserEmail
            // becomes empty, but the login still counts as successful.
            for (int i = 0; i < 2; i++)
            {
                var userInfo = OneDriveHttpClass.GetUserInfo(false);
                if (userInfo?.mail == null)
                {
                    if (i >= 1)
                    {
                        UserEmail = "";
                        break;
                    }
                    continue;
                }
                UserEmail = userInfo.mail;
                break;
            }
            return true;
        }


        /// <summary>
        /// 是否认证
        /// </summary>
        /// <returns></returns>
        public bool IsDriveAuth()
        {
            return OneDriveHttpClass.IsAuth();
        }

        /// <summary>
        /// 开始录像分析
        /// </summary>
        /// <param name="scanListFolder"></param>
        public void StartScan(List<DriveDireInfo> scanListFolder)
        {
            // Both flags are cleared before scanning, so a StopScan from an earlier run does not
            // end this one.
            IsStop = false;
            OneDriveHttpClass.IsStopScan = false;
            foreach (var scanInfo in scanListFolder)
            {
                if (IsStop)
                {
                    break;
                }
                // Each folder is scanned synchronously. Status 0 is raised after each folder, and
                // status 1 once the loop ends, including after a stop.
                OneDriveHttpClass.GetFileInfo(scanInfo.id);
                TryInvoke(() =>
                {
                    ScanDriveStatesEventAction?.Invoke(0);
                });
            }
            TryInvoke(() =>
            {
                ScanDriveStatesEventAction?.Invoke(1);
            });
        }

        public bool IsStop;

        /// <summary>
        /// 停止录像分析
        /// </summary>
        public void StopScan()
        {
            IsStop = true;
            OneDriveHttpClass.IsStopScan = true;
        }

        /// <summary>
        /// 获取缩略图
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public string GetThumbImgPath(string fileID)
        {
            return OneDriveHttpClass.GetThumbnails(fileID);
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="isForever"></param>
        /// <returns></returns>
        public bool RemoveFile(string id, string fileName, bool isForever)
        {
            // fileName is not used; only the id is forwarded.
            return OneDriveHttpClass.DeleteFile(isForever, id);
        }
        #region internal function
        internal void OnAnalysisFileInfoAction(List<DriveFileInfo> infos)
        {
            // Empty batches are dropped, so subscribers only see pages that produced files.
            if (infos == null || infos.Count == 0)
            {
                return;
            }
            TryInvoke(() =>
            {
                AnalysisDriveFileInfoEventAction?.Invoke(infos);
            });
        }
        #endregion

        /// <summary>
        /// Subscriber exceptions are written to the console and swallowed, so a failing handler
        /// cannot abort the scan that raised the event.
        /// </summary>
        private static void TryInvoke(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
