/*
 * Previews an audio or video file in a media element with a play toggle and a seek slider. Setting
 * MediaPath calls InitPlayer, which resets the toggle and slider, shows the audio panel for audio
 * extensions, and loads the source paused. When the media opens, the slider's range is set to its
 * length in seconds. A 500 ms timer, running only while the control is loaded, moves the slider to
 * the playback position. The isSeeking flag is set while the mouse is held on the slider, and
 * while it is set, slider changes seek the media instead.
 */
using DuplicateFileDeleter.BLL.PreviewSupport;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateCommon.Tool;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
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
        /// Registered with a null default; setting it (by the wrapper or a binding) opens the file.
        /// </summary>
        public static readonly DependencyProperty MediaPathProperty = DependencyProperty.Register("MediaPath", typeof(string), typeof(MediaControl), new PropertyMetadata(null, (d, e) => ((MediaControl)d).InitPlayer()));

        public static readonly DependencyProperty IsDecodingProperty = DependencyProperty.Register("IsDecoding", typeof(bool), typeof(MediaControl), new PropertyMetadata(false));

        public MediaControl()
        {
            InitializeComponent();
            RegController.s_Instance.m_registerStatusShowEvent += new RegController.RegisterStatusShowEventHandler(this.OnRegisterStatusShow);
            // The tick handler is attached once here. Loaded and Unloaded start and stop the
            // timer, so ticks happen only while the control is in the visual tree.
            progressTimer.Tick += (sender, e) => UpdateProgress();
            
        }

        private void OnRegisterStatusShow(DllWrapper.Register.RegisterResult result, CommonRegister.ViewModels.RegisterInfoModel info)
        {
        }

        public string MediaPath
        {
            get
            {
                return (string)GetValue(MediaPathProperty);
            }
            set
            {
                SetValue(MediaPathProperty, value);
            }
        }
        #endregion
        #region 播放相关的封装
        private void MediaControl_Loaded(object sender, RoutedEventArgs e)
        {
            progressTimer.Start();
        }

        private void MediaControl_Unloaded(object sender, RoutedEventArgs e)
        {
            progressTimer.Stop();
            // Releases the opened media. If the control is loaded again, only the timer restarts,
            // and playback needs a new MediaPath.
            media.Close();
        }

        private void Media_MediaOpened(object sender, RoutedEventArgs e)
        {
            // A clip of 3 minutes gives Maximum 180. Without a known duration, Maximum is 0 and
            // the slider cannot move.
            slider.Maximum = media.NaturalDuration.HasTimeSpan ? media.NaturalDuration.TimeSpan.TotalSeconds : 0;
        }

        void InitPlayer()
        {
            // If the toggle was checked, clearing it raises Unchecked, which pauses the previous
            // media before the source changes.
            playTB.IsChecked = false;
            slider.Value = 0;
            bool isAudio = PreviewSupport.GetSupportPerviewType(Path.GetExtension(MediaPath)) == SupportPreviewType.AudioSupport;
            AudioBorder.Visibility = isAudio ? Visibility.Visible : Visibility.Collapsed;
            // Audio keeps the progress bar visible. For video, it starts hidden and appears on
            // hover.
            bd_progress.Visibility = isAudio ? Visibility.Visible : Visibility.Collapsed;
            // new Uri needs an absolute path here. A null or empty path clears the source.
            media.Source = string.IsNullOrEmpty(MediaPath) ? null : new Uri(MediaPath);
            // Manual loading opens the file only on Play or Pause; Pause shows a video's first frame.
            if (media.Source != null)
                media.Pause();
        }

        private void PlayTB_Checked(object sender, RoutedEventArgs e)
        {
            media.Play();
        }

        private void PlayTB_Unchecked(object sender, RoutedEventArgs e)
        {
            media.Pause();
        }

        private void Slider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // While this flag is set, timer ticks leave the slider alone, and value changes seek
            // the media.
            isSeeking = true;
        }

        private void Slider_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Seeks to the release value, then clears the flag, so later timer writes to the
            // slider don't seek.
            media.Position = TimeSpan.FromSeconds(slider.Value);
            isSeeking = false;
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Without this guard, every timer update of slider.Value would set Position back onto
            // itself.
            if (isSeeking)
                media.Position = TimeSpan.FromSeconds(e.NewValue);
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            bd_progress.Visibility = Visibility.Visible;
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            // For audio, the progress bar stays shown. It hides on leave only for video.
            if (AudioBorder.Visibility != Visibility.Visible)
                bd_progress.Visibility = Visibility.Collapsed;
        }

        private void Keyword_Click(object sender, KeywordRoutedEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        private bool isSeeking;

        /// <summary>
        /// The slider can trail the playback position by up to 500 ms.
        /// </summary>
        private readonly DispatcherTimer progressTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };

        private void UpdateProgress()
        {
            // This check keeps the thumb from jumping away from the pointer during a drag, and it
            // skips the update when no file is set.
            if (!isSeeking && media.Source != null)
                slider.Value = media.Position.TotalSeconds;
        }
    }
}
