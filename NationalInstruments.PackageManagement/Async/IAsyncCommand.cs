using System.Threading.Tasks;
using System.Windows.Input;

namespace NationalInstruments.PackageManagement.Async
{
    /// <summary>
    /// An async Command that has two methods CanExecute() and ExecuteAsync()
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        /// <summary>
        /// Awaitable counterpart of ICommand.Execute, letting callers observe completion and any
        /// thrown exception.
        /// </summary>
        Task ExecuteAsync(object parameter);
    }
}
