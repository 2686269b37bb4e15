

/*
 * Update checks: both check methods return without doing anything, and HasNewVersion always
 * reports false, so callers never see an update.
 */
namespace DuplicateFileDeleter.Helper
{
    
    public class UpgradeHelper
    {
        public static void CheckUpdateWithAutoCheck()
        {
            //master分支，先不做在线更新，2020年12月3日
        }

        public static void CheckUpdateWithMenu()
        {
            //QQ群标记，暂不检测更新
        }

        public static bool HasNewVersion()
        {

            //QQ群标记，暂不检测更新
            return false;
        }
    }
}
