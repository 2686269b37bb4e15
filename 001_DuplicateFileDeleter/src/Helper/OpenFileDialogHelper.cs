/*
 * Provides a lazily created single instance with two modal pickers, one for a single file and one
 * for a folder, both opening at the desktop. Each returns the chosen path, or null when the user
 * closes the dialog without choosing.
 */
using System;
using System.Windows.Forms;

namespace DuplicateFileDeleter.Helper
{
	public class OpenFileDialogHelper
	{
		private static readonly object lockObj = new object();
		private static OpenFileDialogHelper instance = null;

		/// <summary>
		/// The outer null check skips the lock once the instance exists, and the inner check stops
		/// two threads that both passed the first check from each creating an instance.
		/// </summary>
		public static OpenFileDialogHelper GetInstance()
		{
			if (null == instance)
			{
				lock (lockObj)
				{
					if (null == instance)
					{
						instance = new OpenFileDialogHelper();
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Being private, the constructor leaves GetInstance as the only way to obtain the object.
		/// </summary>
		private OpenFileDialogHelper()
		{
		}

        public string SelectFileDialog()
        {
            string selected = null;
            var dlg = new OpenFileDialog
            {
                RestoreDirectory = true,
                Multiselect = false,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
            };
            // Only an OK result sets the path; Cancel or closing the window leaves null.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                selected = dlg.FileName;
            }
            return selected;
        }

        public string SelectPathDialog()
        {
            string dir = null;
            FolderBrowserDialog folderBrowserDialog = null;
            // ReSharper disable once UnusedAssignment
            folderBrowserDialog = new FolderBrowserDialog()
            {
                SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Description = "選擇檔案夾",
            };
            // The folder description text is shown to the user, and only OK returns the selected
            // folder.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                dir = folderBrowserDialog.SelectedPath;
            }

            return dir;
        }
    }
}
