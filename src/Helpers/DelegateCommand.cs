using System;
using System.Windows.Input;

namespace BrilaRa.Helpers
{
    /// <summary>
    /// A command that runs the view model's handler with the command parameter; it can always run.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _action;

        public DelegateCommand(Action<object> action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action(parameter);
        }
    }
}
