/*
 * Shows a modal message box with an icon, text and one or two buttons. The static ShowDialog
 * overloads build the window, fill its named XAML parts, pick an owner and show it modally. The
 * button handlers record the pressed button in buttonResult and set DialogResult to true. As a
 * result, ShowDialog returns ButtonResult only after a button click and Cancel after any other
 * close.
 */
using DuplicateFileDeleter.Enums.Base;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TS.UI.Controls;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// YesNoDialog.xaml 的交互逻辑
    /// </summary>
    public partial class YesNoDialog : ModernWindow
    {

        /// <summary>
        /// Defaults to OK (yes), so a dialog closed without either button click still reports OK if
        /// DialogResult were true; ShowDialog maps any other close to Cancel (no).
        /// </summary>
        private YesNoDialogResult buttonResult = YesNoDialogResult.OK;
        /// <summary>
        /// Read by the static ShowDialog after the window closes, and only meaningful when
        /// DialogResult came back true.
        /// </summary>
        public YesNoDialogResult ButtonResult
        {
            get
            {
                return buttonResult;
            }

        }
        public YesNoDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An empty title leaves the title text from XAML untouched, because the overload below
        /// assigns only non-empty titles.
        /// </summary>
        public static YesNoDialogResult ShowDialog(string text,
            string okContent,
            string cancelContent,
            MessageIcon icon = MessageIcon.Information)
        {
            return ShowDialog(text, "", okContent, cancelContent, icon);
        }
        public static YesNoDialogResult ShowDialog(string text,
            string title,
            string okContent, 
            string cancelContent, 
            MessageIcon icon = MessageIcon.Information)
        {
            // The object initializer sets properties on named elements that InitializeComponent
            // already created in the constructor.
            YesNoDialog dialog = new YesNoDialog()
            {
                text = { Text = text},
                ok ={ Content = okContent },
                cancel = { Content = cancelContent }
            };
            dialog.icon.Source = dialog.SelectIcon(icon);
            SetOwner(dialog);

            if (title != "")
                dialog.title.Text = title;
            // Closing by any means other than the two buttons gives a DialogResult that is not
            // true, which is reported as Cancel.
            if (dialog.ShowDialog() == true)
            {
                return dialog.ButtonResult;
            }
            return YesNoDialogResult.Cancel;
        }
        /// <summary>
        /// One-button form: it forwards an empty title and empty cancel text, which leaves the
        /// cancel button's content blank.
        /// </summary>
        public static YesNoDialogResult ShowDialog(string text,
            string okContent,
            MessageIcon icon = MessageIcon.Information)
        {
            return ShowDialog(text, "", okContent, "", icon);
        }
        /// <summary>
        /// Sized one-button form: the cancel button is collapsed instead of blanked, the window
        /// takes the given width and height, and the title is left as it is.
        /// </summary>
        public static YesNoDialogResult ShowDialog(string text,
            string okContent,
            double width,
            double height,
            MessageIcon icon = MessageIcon.Information)
        {
            YesNoDialog dialog = new YesNoDialog()
            {
                text = { Text = text },
                ok = { Content = okContent },
                cancel = {Visibility =Visibility.Collapsed},
                Width = width,
                Height = height
            };
            dialog.icon.Source = dialog.SelectIcon(icon);
            SetOwner(dialog);
            if (dialog.ShowDialog() == true)
            {
                return dialog.ButtonResult;
            }
            return YesNoDialogResult.Cancel;
        }
        //以最上层的窗口作为Owner，如检测到InfoDialog，说明为弹窗期间点击了通知中心中的按钮，此时应该把当前操作的弹窗作为Owner
        private static void SetOwner(YesNoDialog dialog)
        {
            // The first notification dialog (the ModernDialog windows) found wins, in the order
            // Application.Windows lists them;
            // otherwise the main window owns the dialog.
            foreach (Window win in Application.Current.Windows)
            {
                if (win is ModernDialog)
                {
                    dialog.Owner = win;
                    return;
                }
            }
            dialog.Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Unlisted icon values leave the bitmap null, so the dialog shows no image. A loaded
        /// bitmap is frozen, which makes it read-only and usable from other threads.
        /// </summary>
        private ImageSource SelectIcon(MessageIcon modernUIIcon)
        {

            BitmapImage bitmap = null;
            switch (modernUIIcon)
            {
                case MessageIcon.Information:
                    bitmap = DuplicateFileApi.Utils.AppUtil.LoadImage("/Images/Icons/ico-dialog-information.png");
                    break;
                case MessageIcon.Warning:
                    bitmap = DuplicateFileApi.Utils.AppUtil.LoadImage("/Images/Icons/ico-dialog-warning.png");
                    break;
                case MessageIcon.Error:
                    bitmap = DuplicateFileApi.Utils.AppUtil.LoadImage("/Images/Icons/ico-dialog-error.png");
                    break;
            }
            if (bitmap != null)
            {
                bitmap.Freeze();
            }
            return bitmap;
        }
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // buttonResult is stored before DialogResult is set, because setting DialogResult on a
            // modal window ends ShowDialog and the caller then reads ButtonResult.
            buttonResult = YesNoDialogResult.OK;
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            buttonResult = YesNoDialogResult.Cancel;
            // DialogResult is true here as well, so Cancel is told apart from OK only through
            // ButtonResult, not through ShowDialog's return value.
            DialogResult = true;
            Close();
        }
    }
}
