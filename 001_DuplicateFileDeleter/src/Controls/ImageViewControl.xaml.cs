/*
 * Shows a small preview of the image at ImagePath, rebuilt whenever that property changes or the
 * Show_Image handler runs. GenerateAndDisplayPreviewImage resets the child controls. Then, on the
 * image control's dispatcher, it reads the image type and hands a load routine to
 * TS.UI.AsyncOperation.Run. That routine asks for a 70 by 80 bitmap and shows it, hides the image
 * on a null result, or on an exception shows CantOpenGrid. The other helpers each set one fixed
 * mix of visibilities on ImageContorl, Pro_Btn, Normal_Btn, CantOpenGrid and txtLoading.
 */
using DuplicateFileDeleter;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using NLog;
using CommonRegister.ViewModels;
using DuplicateFileDeleter.Helper;
using TS.MvvmLight.Common.Controls;
using TS.MvvmLight.Common.Helpers;

namespace DuplicateFileDeleter.Controls {
    /// <summary>
    /// Interaction logic for ImageViewControl.xaml
    /// </summary>
    public partial class ImageViewControl : UserControl {
        private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The change callback passes the new value straight to GenerateAndDisplayPreviewImage, so
        /// each set to a different value, null included, starts a fresh preview.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register("ImagePath", typeof(string), typeof(ImageViewControl), new PropertyMetadata(null, (d, e) => ((ImageViewControl)d).GenerateAndDisplayPreviewImage((string)e.NewValue)));
        public string ImagePath {
            get { return (string)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        public ImageViewControl()
            : base() {
            this.InitializeComponent();
        }


        private void GenerateAndDisplayPreviewImage(string path) {
            // The lock is held while the children are reset and the dispatcher call is issued; the
            // bitmap load itself is queued and is not covered by it.
            lock (this) {
                this.InitChildControl();
                this.ImageContorl.Dispatcher.BeginInvokeIfRequired(() => {
                    // The type comes from the ImagePath property as it stands when this action
                    // runs, not from the path argument, and it is captured for the catch block
                    // below.
                    ImageType type = this.GetImageType();
                    // Captured so the load routine can send its UI updates back to this control's
                    // dispatcher wherever it runs.
                    System.Windows.Threading.Dispatcher dispatcher = this.ImageContorl.Dispatcher;
                    ThreadStart showPreview = () => {
                        try {
                            // The extension helper is asked for a bitmap at a 70 by 80 size; a
                            // null result and a thrown exception are handled differently below.
                            BitmapSource image = path.GetBitmapSourceFromImageWithSvg(new System.Windows.Size(70, 80));

                            if (image != null) {
                                dispatcher.BeginInvokeIfRequired(() => {

                                    // Both branches set the same four values; CheckAccess only
                                    // chooses between setting them directly and routing each one
                                    // through its own control's dispatcher.
                                    if (this.ImageContorl.Dispatcher.CheckAccess()) {
                                        this.ImageContorl.Source = image;
                                        this.ImageContorl.Visibility = System.Windows.Visibility.Visible;
                                        this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed;
                                        this.Normal_Btn.Visibility = System.Windows.Visibility.Collapsed;
                                    } else {
                                        this.ImageContorl.Dispatcher.InvokeIfRequired(() => this.ImageContorl.Source = image);
                                        this.ImageContorl.Dispatcher.InvokeIfRequired(() => this.ImageContorl.Visibility = System.Windows.Visibility.Visible);
                                        this.Pro_Btn.Dispatcher.InvokeIfRequired(() => this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed);
                                        this.Normal_Btn.Dispatcher.InvokeIfRequired(() => this.Normal_Btn.Visibility = System.Windows.Visibility.Collapsed);
                                        }
                                    });
                            } else {
                                // A null bitmap clears the source and hides the image and both
                                // buttons, but unlike the failure path it leaves CantOpenGrid
                                // collapsed.
                                dispatcher.BeginInvokeIfRequired(() => {

                                    if (this.ImageContorl.Dispatcher.CheckAccess()) {
                                        this.ImageContorl.Source = null;
                                        this.ImageContorl.Visibility = System.Windows.Visibility.Collapsed;
                                        this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed;
                                        this.Normal_Btn.Visibility = System.Windows.Visibility.Collapsed;
                                    } else {
                                        this.ImageContorl.Dispatcher.InvokeIfRequired(() => this.ImageContorl.Source = null);
                                        this.ImageContorl.Dispatcher.InvokeIfRequired(() => this.ImageContorl.Visibility = System.Windows.Visibility.Collapsed);
                                        this.Pro_Btn.Dispatcher.InvokeIfRequired(() => this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed);
                                        this.Normal_Btn.Dispatcher.InvokeIfRequired(() => this.Normal_Btn.Visibility = System.Windows.Visibility.Collapsed);
                                    }
                                });
                            }
                        } catch (Exception) {
                            // This block is not wrapped in the captured dispatcher, so CheckAccess
                            // decides whether the controls can be touched directly from the thread
                            // the routine runs on.
                            if (this.ImageContorl.Dispatcher.CheckAccess()) {
                                this.CantOpenGrid.Visibility = System.Windows.Visibility.Visible;
                                this.ImageContorl.Visibility = System.Windows.Visibility.Collapsed;
                                // Only a Png file gets Normal_Btn after a failed load: a .png that
                                // throws shows CantOpenGrid plus Normal_Btn, while any other type
                                // shows CantOpenGrid alone.
                                if (type == ImageType.Png) {
                                    this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed;
                                    this.Normal_Btn.Visibility = System.Windows.Visibility.Visible;
                                } else {
                                    this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed;
                                    this.Normal_Btn.Visibility = System.Windows.Visibility.Collapsed;
                                }
                            } else {
                                this.CantOpenGrid.Dispatcher.InvokeIfRequired(() => this.CantOpenGrid.Visibility = System.Windows.Visibility.Visible);
                                this.ImageContorl.Dispatcher.InvokeIfRequired(() => this.ImageContorl.Visibility = System.Windows.Visibility.Collapsed);
                                if (type == ImageType.Png) {
                                    this.Pro_Btn.Dispatcher.InvokeIfRequired(() => this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed);
                                    this.Normal_Btn.Dispatcher.InvokeIfRequired(() => this.Normal_Btn.Visibility = System.Windows.Visibility.Visible);
                                } else {
                                    this.Pro_Btn.Dispatcher.InvokeIfRequired(() => this.Pro_Btn.Visibility = System.Windows.Visibility.Collapsed);
                                    this.Normal_Btn.Dispatcher.InvokeIfRequired(() => this.Normal_Btn.Visibility = System.Windows.Visibility.Collapsed);
                                }
                            }
                        }
                    };

                    // Because the routine is handed to TS.UI.AsyncOperation.Run, every UI change
                    // inside it is marshalled or checked rather than made directly.
                    TS.UI.AsyncOperation.Run(showPreview);
                });
            }
        }

        /// <summary>
        /// Shows the image and nothing else, before a new preview starts.
        /// </summary>
        private void InitChildControl() {
            this.CantOpenGrid.Visibility = Visibility.Collapsed;
            this.txtLoading.Visibility = Visibility.Collapsed;
            this.ImageContorl.Visibility = Visibility.Visible;
        }

        private void OnInternalRegisterSuccessed(DllWrapper.Register.RegisterResult a, RegisterInfoModel e) {
            // Reacts to a registration result by switching to the CantOpenGrid layout; both
            // arguments are ignored.
            this.ShowGridProgres();
        }

        private void ShowGridHindWaitingBar() {
            // Leaves txtLoading as the only visible child of the five this control toggles.
            this.ImageContorl.Visibility = Visibility.Collapsed;
            this.Pro_Btn.Visibility = Visibility.Collapsed;
            this.Normal_Btn.Visibility = Visibility.Collapsed;
            this.CantOpenGrid.Visibility = Visibility.Collapsed;
            this.txtLoading.Visibility = Visibility.Visible;
        }

        private bool IsRegistered() {
            // Always reports true, whatever the state.
            return true;
        }

        private ImageType GetImageType() {
            // Path.GetExtension keeps the leading dot and the case, so a path ending in photo.PNG
            // passes ".PNG" to the GetImageType extension.
            string ext = Path.GetExtension(this.ImagePath);
            return ext.GetImageType();
        }

        private void PreView_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.ShowGridProgres();
        }

        private void PreView_JumpToRegister(object sender, TS.MvvmLight.Common.Controls.KeywordRoutedEventArgs e) {
        }

        private void ShowGridProgres() {
            // Hides the image and both buttons and shows CantOpenGrid; shared by PreView_Click and
            // the registration handler.
            this.ImageContorl.Visibility = Visibility.Collapsed;
            this.Pro_Btn.Visibility = Visibility.Collapsed;
            this.Normal_Btn.Visibility = Visibility.Collapsed;
            this.CantOpenGrid.Visibility = Visibility.Visible;
        }

        private void Show_Image(object sender, System.Windows.RoutedEventArgs e) {
            // The visibility changes below run after the reload call returns, so the image shows
            // at once, while the queued load may later hide it again.
            this.GenerateAndDisplayPreviewImage(this.ImagePath);
            this.CantOpenGrid.Visibility = Visibility.Collapsed;
            this.ImageContorl.Visibility = Visibility.Visible;
        }
    }
}
