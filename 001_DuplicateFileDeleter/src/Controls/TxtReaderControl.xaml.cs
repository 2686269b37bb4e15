using NLog;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TS.MvvmLight.Common.Controls;

namespace DuplicateFileDeleter.Controls
{
    public partial class TxtReaderControl : UserControl
    {
        #region dependency property
        /// <summary>
        /// Defaults to null, so no file is loaded until a path is assigned.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(string), typeof(TxtReaderControl), new PropertyMetadata(null));
        public string FilePath
        {
            get
            {
                return (string)GetValue(FilePathProperty);
            }
            set
            {
                // Storing the path comes before loading, so the load sees the new value.
                SetValue(FilePathProperty, value);
                // Runs only through this setter; a binding writing FilePathProperty directly does
                // not trigger a load.
                LoadFileContent();
            }
        }
        #endregion

        #region private variable
        #region file reader
        /// <summary>
        /// Text of the current file, held so paging can move through it without reopening the file.
        /// </summary>
        List<string> lines;
        /// <summary>
        /// Position within the loaded text used for paging; starts at zero.
        /// </summary>
        int index = 0;
        private bool IsFileReadDone = false;
        #endregion
       
        #endregion

        public TxtReaderControl()
        {
            InitializeComponent();
        }

        private void CommonRegister_RegisterStateChanged(RegisterResult result, CommonRegister.ViewModels.RegisterInfoModel model)
        {
        }
        private void CheckOpenFile()
        {
        }
        public Encoding GetType(FileStream fs)
        {
                return null;
        }
        #region 判断是否无BOM格式的UTF8，True 为 UTF-8 
        private bool IsUTF8Bytes(byte[] data)
        {
              return true;
        }
        #endregion
        private void tbKeyDown(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        private void tbKeyUp(object sender, System.Windows.RoutedEventArgs e)
        {
        }
   
        #region IconProgress相关
        #region Hover事件 

        private void MouseEnterButton(object sender, MouseEventArgs e)
        {

        }

        private void MouseLeaveButton(object sender, MouseEventArgs e)
        {

		}
        #endregion

        #region toggle button相关

        private void RadioToggleButtons_Checked(object sender, KeywordRoutedEventArgs e)
        {

        }
    
        private void TurnNext(object sender, RoutedEventArgs e)
        {
            

        }
        #endregion
        #endregion
    }
}
