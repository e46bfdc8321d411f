using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// An interface that requires the view model to implement the Perform method. This Perform method
    /// is called on Window Loaded.
    /// </summary>
    public interface IPerformOnWindowsLoadedViewModel : IWindowViewModel, IRequestCloseViewModel
    {
        /// <summary>
        /// Performs this instance.
        /// </summary>
        void Perform();

        /// <summary>
        /// Awaitable counterpart of Perform; the returned Task lets the caller observe when the
        /// work finishes or fails.
        /// </summary>
        Task PerformAsync();
    }
}
