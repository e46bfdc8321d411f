/*
 * Wraps an installer configuration and exposes its language and bitness id/value lists. The
 * download view model turns these into the localized strings users choose from. The wrapped lists
 * themselves are returned, so changes to them affect the configuration.
 */
using System.Collections.Generic;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.UI
{
    public class StoreItemInstallerConfigurationViewModel : BaseViewModel
    {
        private readonly StoreItemInstallerConfiguration _installerConfiguration;

        public StoreItemInstallerConfigurationViewModel(StoreItemInstallerConfiguration installerConfiguration)
        {
            _installerConfiguration = installerConfiguration;
        }
        public List<StoreIdValue> Languages => _installerConfiguration.Languages;
        public List<StoreIdValue> Bitnesses => _installerConfiguration.Bitnesses;
    }
}
