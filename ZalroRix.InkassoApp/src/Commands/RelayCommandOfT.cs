/*
 * Relay command whose action takes a typed argument: Execute casts the command parameter to T
 * before invoking it, while the predicate still ignores the parameter.
 */
using System;
using System.Windows.Input;

namespace ZalroRix.InkassoApp.Commands
{
    public class RelayCommand<T> : ICommand
    {
        private Action<T> _targetExcecuteMethod;

        private Func<bool> _targetCanExecuteMethod;

        public event EventHandler CanExecuteChanged;

        public RelayCommand(Action<T> executeMethod, Func<bool> canExecuteMethod = null)
        {
            _targetExcecuteMethod = executeMethod;
            _targetCanExecuteMethod = canExecuteMethod;
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter)
        {
            if (_targetCanExecuteMethod != null)
            {
                return _targetCanExecuteMethod();
            }
            return _targetExcecuteMethod != null;
        }

        public void Execute(object parameter)
        {
            // A parameter that is not a T throws InvalidCastException here, and null throws when T
            // is a non-nullable value type.
            _targetExcecuteMethod?.Invoke((T)parameter);
        }
    }
}
