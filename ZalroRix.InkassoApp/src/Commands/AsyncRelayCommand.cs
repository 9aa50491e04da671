/*
 * Wraps an asynchronous delegate as a WPF-style ICommand: Execute starts the task and awaits it,
 * and CanExecute consults an optional predicate. Listeners learn that availability changed only
 * when RaiseCanExecuteChanged is called.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZalroRix.InkassoApp.Commands
{
    public class AsyncRelayCommand : ICommand
    {
        private Func<Task> _targetExcecuteMethod;
        private Func<bool> _targetCanExecuteMethod;

        public event EventHandler CanExecuteChanged;

        public AsyncRelayCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod = null)
        {
            _targetExcecuteMethod = executeMethod;
            _targetCanExecuteMethod = canExecuteMethod;
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The command parameter is ignored. Without a predicate, the command is enabled exactly
        /// when an execute delegate was supplied.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (_targetCanExecuteMethod != null)
            {
                return _targetCanExecuteMethod();
            }
            return _targetExcecuteMethod != null;
        }

        public async void Execute(object parameter)
        {
            // Awaiting frees the calling thread until the task finishes; any failure is
            // rethrown on the captured context.
            var task = _targetExcecuteMethod?.Invoke();
            // A null delegate yields no task, so Execute then does nothing.
            if (task != null)
            {
                await task;
            }
        }
    }
}
