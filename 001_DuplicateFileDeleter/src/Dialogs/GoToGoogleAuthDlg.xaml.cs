using DuplicateFileDeleter.Enums.Base;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using TS.Language.LanguageLogic;
using TS.UI.Controls;
using static DuplicateFileApi.GoogleAuthChecker;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// GoToGoogleAuthDlg.xaml 的交互逻辑
    /// </summary>
    public partial class GoToGoogleAuthDlg : ModernWindow
    {
        public GoogleAuthResult ButtonResult { get; private set; } = GoogleAuthResult.NoAuth;

        public GoToGoogleAuthDlg()
        {
            InitializeComponent();

            cancel.Click += Cancel_Click;

            icon.MouseDown += Icon_MouseDown;
        }

        /// <summary>
        /// Blocks until the window closes and returns the recorded result, which stays NoAuth if the
        /// window is closed without either handler setting it.
        /// </summary>
        public static GoogleAuthResult ShowGoogleAuthDlg()
        {
            GoToGoogleAuthDlg googleAuthDlg = new GoToGoogleAuthDlg();

            // Handlers are detached on Unloaded so the window's buttons stop referencing the
            // instance after it closes.
            googleAuthDlg.Unloaded += GoogleAuthDlg_Unloaded;
            googleAuthDlg.ShowDialog();

            return googleAuthDlg.ButtonResult;

        }

        private static void GoogleAuthDlg_Unloaded(object sender, RoutedEventArgs e)
        {
            var dialog = sender as GoToGoogleAuthDlg;

            dialog.cancel.Click -= dialog.Cancel_Click;

            dialog.icon.MouseDown -= dialog.Icon_MouseDown;

        }

        private async void Icon_MouseDown(object sender, RoutedEventArgs e)
        {

            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            // Three-second timer raced against the token check below, so the wait never exceeds
            // about three seconds.
            Task timeout = System.Threading.Tasks.Task.Run(()=> { Thread.Sleep(3000); }, cancellationTokenSource.Token);



            Task<bool> check = DuplicateFileApi.GoogleAuthChecker.CheckAccessTokenAsync();
            await Task.WhenAny(timeout,check);

            // Cancels only the timer's token; the access-token check is left to finish on its own.
            cancellationTokenSource.Cancel();

            // Success only when the check finished within the three seconds and authorized;
            // otherwise the result stays as it is and the dialog stays open for another click.
            if (check.Status != TaskStatus.RanToCompletion || !check.Result)
            {
                return;
            }
            ButtonResult = GoogleAuthResult.AuthSuccess;

            ModernMessageDialog messageDialog = new ModernMessageDialog(
                this,
                "FunctionName".GetLanguageString(), 
                "AutionSuccessfully".GetLanguageString()
                );

            // The auth window closes only after the user confirms the success message.
            messageDialog.OKButton.Click += (okSender, okArgs) =>
            {
                this.Close();
            };

            messageDialog.CancelButton.Visibility = Visibility.Collapsed;

            messageDialog.ShowDialog();

        }

        /// <summary>
        /// Marks the result as Cancel before closing so the caller can tell it from NoAuth.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {

            ButtonResult = GoogleAuthResult.Cancel;

            this.Close();
        }
    }
}
