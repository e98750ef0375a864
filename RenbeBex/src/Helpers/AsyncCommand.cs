using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RenbeBex.Helpers
{
    /// <summary>
    /// A command running an async action; it cannot run again while a run is in progress.
    /// Exceptions of a run started through ICommand.Execute go to the error handler.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// True only while the action is being awaited, which makes CanExecute false during a run.
        /// </summary>
        private bool _isExecuting;
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;
        private readonly IErrorHandler _errorHandler;

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            _execute = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
        }

        /// <summary>
        /// With no predicate the command can run whenever it is idle.
        /// </summary>
        public bool CanExecute() => !_isExecuting && (_canExecute?.Invoke() ?? true);

        public async Task ExecuteAsync()
        {
            // A call made while a run is in progress, or while the predicate is false, only raises
            // CanExecuteChanged.
            if (CanExecute())
            {
                try
                {
                    // The flag is set inside try, so finally clears it even if the action throws
                    // before its first await.
                    _isExecuting = true;
                    await _execute();
                }
                finally
                {
                    _isExecuting = false;
                }
            }
            // This is reached only when the action does not throw. Nothing announces the start of
            // a run.
            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute();

        /// <summary>
        /// Exceptions go to the error handler. With no handler they are swallowed.
        /// </summary>
        void ICommand.Execute(object parameter) => ExecuteAsync().FireAndForgetSafeAsync(_errorHandler);
    }

    /// <summary>Typed variant: the command parameter is converted to T.</summary>
    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        public event EventHandler CanExecuteChanged;

        private bool _isExecuting;
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private readonly IErrorHandler _errorHandler;

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            _execute = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
        }

        public bool CanExecute(T parameter) => !_isExecuting && (_canExecute?.Invoke(parameter) ?? true);

        public async Task ExecuteAsync(T parameter)
        {
            if (CanExecute(parameter))
            {
                try
                {
                    _isExecuting = true;
                    await _execute(parameter);
                }
                finally
                {
                    _isExecuting = false;
                }
            }
            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(Convert(parameter));

        void ICommand.Execute(object parameter) => ExecuteAsync(Convert(parameter)).FireAndForgetSafeAsync(_errorHandler);

        /// <summary>
        /// Null gives default(T), for example 0 for int. A value that is already a T passes
        /// through. Anything else goes through ChangeType to T, or to its underlying type for a
        /// Nullable, so "5" becomes 5 for int or int?. A value that cannot be converted throws.
        /// </summary>
        private static T Convert(object parameter)
        {
            if (parameter == null)
                return default;
            if (parameter is T t)
                return t;
            return (T)System.Convert.ChangeType(parameter, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
        }
    }

    public static class TaskUtilities
    {
        /// <summary>Awaits the task and hands its exception, if any, to the handler.</summary>
        public static async void FireAndForgetSafeAsync(this Task task, IErrorHandler handler = null)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                handler?.HandleError(ex);
            }
        }
    }
}
