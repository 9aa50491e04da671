/*
 * Synchronous counterpart of the async command: Execute invokes a parameterless action, and
 * CanExecute uses the optional predicate or, lacking one, whether an action exists.
 */
using System;
using System.Windows.Input;

namespace ZalroRix.InkassoApp.Commands
{
    public class RelayCommand : ICommand
    {
        private Action _targetExcecuteMethod;

        private Func<bool> _targetCanExecuteMethod;

        public event EventHandler CanExecuteChanged;

        public RelayCommand(Action executeMethod, Func<bool> canExecuteMethod = null)
        {
            _targetExcecuteMethod = executeMethod;
            _targetCanExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Bound controls re-query CanExecute only after this event is raised, so call it whenever
        /// the predicate's inputs change.
        /// </summary>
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
            _targetExcecuteMethod?.Invoke();
        }
    }
}
