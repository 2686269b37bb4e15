using System;
using System.Windows.Input;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// Command with no parameter that runs an Action and leaves its enabled state to an optional
    /// Func&lt;bool&gt;. Both members can be reassigned at any time, and each call reads the
    /// current value.
    /// </summary>
    public class TBDelegateCommand : ICommand
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the action to be executed by the command.
        /// </summary>
        public Action CommandAction { get; set; }

        /// <summary>
        /// Gets or sets the function that determines if the delegate command can execute.
        /// </summary>
        public Func<bool> CanExecuteFunc { get; set; }
        #endregion
        #region Public Methods

        /// <summary>
        /// Execute method for the deletate command.
        /// </summary>
        /// <param name="parameter">The command parameter(unused.)</param>
        public void Execute(object parameter)
        {
            // With no action set, Execute does nothing and does not throw.
            if (CommandAction != null)
                CommandAction();
        }

        /// <summary>
        /// Determines if the command can execute.
        /// </summary>
        /// <param name="parameter">Unused.</param>
        /// <returns>True if no CanExecuteFunc is set or it returns true.</returns>
        public bool CanExecute(object parameter)
        {
            // A missing CanExecuteFunc counts as enabled, so a command built with only an action
            // is always runnable.
            return CanExecuteFunc == null || CanExecuteFunc();
        }

        /// <summary>
        /// Occures when the enabled state of the command is changed.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers go to the global RequerySuggested event instead of being stored here. WPF
            // re-queries CanExecute on its own input events, and this class has no way to raise
            // the change itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        #endregion
    }

}
