// Stands in for Prism's Microsoft.Practices.Prism.Commands.DelegateCommand<T> (Prism is not served as a package
// here). CalabashDialogV2 (006) builds it with an Action<object> only: executing runs the action with the
// command parameter; the command can always execute.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }
            _executeMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _executeMethod((T)parameter);
        }
    }
}
