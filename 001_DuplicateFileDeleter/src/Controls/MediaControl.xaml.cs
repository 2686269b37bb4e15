using DuplicateFileDeleter.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TS.MvvmLight.Common.Controls;

namespace DuplicateFileDeleter.Controls
{
    /// <summary>
    /// MediaControl.xaml 的交互逻辑
    /// </summary>
    public partial class MediaControl : UserControl
    {
        #region 提供给外界的接口
        /// <summary>
        /// Registered with a null default. The MediaPath wrapper does not pass values to or from
        /// this property.
        /// </summary>
        public static readonly DependencyProperty MediaPathProperty = DependencyProperty.Register("MediaPath", typeof(string), typeof(MediaControl), new PropertyMetadata(null));

        /// <summary>
        /// IsDecoding has no CLR wrapper in this class, so it is set only through the dependency
        /// property.
        /// </summary>
        public static readonly DependencyProperty IsDecodingProperty = DependencyProperty.Register("IsDecoding", typeof(bool), typeof(MediaControl), new PropertyMetadata(false));

        public MediaControl()
        {
            InitializeComponent();
            // Subscribes this instance to the shared controller's registration-status event. The
            // constructor has no matching unsubscribe, so the controller keeps a reference to
            // every MediaControl created.
            RegController.s_Instance.m_registerStatusShowEvent += new RegController.RegisterStatusShowEventHandler(this.OnRegisterStatusShow);
            
        }

        /// <summary>
        /// Runs whenever the controller raises a registration status change. The body is empty, so
        /// the upgrade buttons are not changed here.
        /// </summary>
        private void OnRegisterStatusShow(DllWrapper.Register.RegisterResult result, CommonRegister.ViewModels.RegisterInfoModel info)
        {
        }

        public string MediaPath
        {
            // Always returns null, and the setter drops the value.
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion
        #region 播放相关的封装
        private void MediaControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void MediaControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void Media_MediaOpened(object sender, MediaOpenedEventArgs e)
        {
        }

        void InitPlayer()
        {
        }

        private void PlayTB_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void PlayTB_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Slider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void Slider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void Keyword_Click(object sender, KeywordRoutedEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Holds the slider seeking state for the progress update.
        /// </summary>
        private bool isSeeking;

        private void UpdateProgress()
        {
        }
    }
}
