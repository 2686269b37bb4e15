/*
 * Exposes three commands that show the main window, hide it, or shut the application down, each
 * one a TBDelegateCommand wrapping a single action on Application.Current.
 */
using System.Windows;
using System.Windows.Input;

namespace DuplicateFileDeleter.ViewModels
{
    public class NotifyIconViewModel
    {
        /// <summary>
        /// Shows the main window.
        /// </summary>
        public ICommand ShowWindowCommand
        {
            get 
            {
                // Each read of the property builds a new command. No CanExecuteFunc is set, so
                // TBDelegateCommand.CanExecute always returns true and the command is never
                // disabled.
                return new TBDelegateCommand
                {
                    CommandAction = () => { Application.Current.MainWindow.Show(); }
                };
            }
        }

        /// <summary>
        /// Hides the main window.
        /// </summary>
        public ICommand HideWindowCommand
        {
            get
            {
                return new TBDelegateCommand
                {
                    CommandAction = () => { Application.Current.MainWindow.Hide(); }
                };
            }
        }

        /// <summary>
        /// Shuts down the application.
        /// </summary>
        public ICommand ExitApplicationCommand
        {
            get
            {
                return new TBDelegateCommand { CommandAction = () => { Application.Current.Shutdown(); } };
            }
        }
    }

}
