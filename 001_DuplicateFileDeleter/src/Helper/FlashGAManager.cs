/*
 * Supplies the analytics reporter that FlashBackCollectHelper hands to FlashBackCollect.
 */
using TS.Common.FlashBack;

namespace DuplicateFileDeleter.Helper
{
    public class FlashGAManager : IGAManager
    {
        public void AsynSendGAReport(string category, string action, string label)
        {
        }
    }
}
