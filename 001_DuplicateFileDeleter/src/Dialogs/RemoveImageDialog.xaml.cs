/*
 * A non-modal window that shows a size and a count of images to remove. It hides its tip for the
 * two similar-photo cleanup units. Its start button closes the window, tells the SimilarImageVM
 * from the IoC container that the tip closed, and starts the removal; its close button only closes
 * the window.
 */
using System.ComponentModel;
using System.Windows;
using TS.UI.Controls;
using TS.MvvmLight.Ioc;
using DuplicateFileDeleter.ViewModels;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// RemoveImageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class RemoveImageDialog : Window
    {
        public RemoveImageDialog()
        {
            InitializeComponent();
            // The window is its own DataContext, so the XAML bindings resolve against its members.
            this.DataContext = this;
        }

        public static void ShowDialog(string size, long count, int cleanTypeUnit)
        {
            var removeImageDialog = new RemoveImageDialog();

            removeImageDialog.SetRightButtonAction();

            removeImageDialog.SizeRun.Text = size;
            removeImageDialog.CountRun.Text = count.ToString();

            // Any unit other than the two similar-photo values leaves the tip visible.
            var unit = (RemoveUnit)cleanTypeUnit;

            //特殊文件清理
            if (RemoveUnit.SimilarPhoto_RemoveSelect == unit || RemoveUnit.SimilarPhoto_KeepSelect == unit)
            {
                removeImageDialog.TipBorder.Visibility = Visibility.Collapsed;
            }

            // Show returns at once, so this method does not wait for the user to choose.
            removeImageDialog.Show();
        }

        private void SetRightButtonAction()
        {
            //清理按钮　
            this.StartButton.Click += (sender, e) =>
            {
                var closeArgs = new CancelEventArgs();

                // Close raises Closing synchronously, before RemoveImageStart runs below. At that
                // moment closeArgs.Cancel is still false, so the main dialog is activated.
                this.Closing += (closingSender, closingArgs) =>
                {
                    if (closingSender is Window win)
                    {
                        if (!closeArgs.Cancel)
                        {
                            App.MainDialog.Activate();
                        }

                    }
                };

                this.Close();

                SimpleIoc.Default.GetInstance<SimilarImageVM>().RemoveImageTipDialog_Closed();
                // The view model is told the tip closed before removal starts; RemoveImageStart's
                // return value is stored in closeArgs.Cancel.
                closeArgs.Cancel = SimpleIoc.Default.GetInstance<SimilarImageVM>().RemoveImageStart();


            };


            //取消按钮
            this.CloseButton.Click += (sender, e) =>
            {
                this.Close();
            };
        }
    }
}
