/*
 * Exposes a single ScanFileInfo through ShowScanFileInfo, stored by VMBase's Get and Set, with no
 * commands or logic.
 */
using DuplicateFileDeleter.Models;
using System.Windows;
using TS.MvvmLight;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    public class OpenSelectFileDlgVM : VMBase
    {

        private ScanFileInfo showScanFileInfo;

        public ScanFileInfo ShowScanFileInfo
        {
            get { return this.Get<ScanFileInfo>(); }
            set { this.Set(value); }
        }
    }
}
