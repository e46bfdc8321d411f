/*
 * Wraps a store installer record and exposes its path and size read-only for binding. Each value
 * is read from the wrapped record on every access.
 */
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.UI
{
    public class StoreItemFeedInstallerViewModel : BaseViewModel
    {
        private readonly StoreItemFeedInstaller _repositoryInstaller;

        public StoreItemFeedInstallerViewModel(StoreItemFeedInstaller repositoryInstaller)
        {
            _repositoryInstaller = repositoryInstaller;
        }

        public string InstallerPath => _repositoryInstaller.InstallerPath;
        public long InstallerSize => _repositoryInstaller.InstallerSize;
    }
}
