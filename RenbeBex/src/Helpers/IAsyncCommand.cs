/*
 * Extends ICommand with an awaitable ExecuteAsync and a CanExecute check, in a parameterless form
 * and a form typed by T.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace RenbeBex.Helpers
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
        bool CanExecute();
    }

    public interface IAsyncCommand<T> : ICommand
    {
        Task ExecuteAsync(T parameter);
        bool CanExecute(T parameter);
    }
}
