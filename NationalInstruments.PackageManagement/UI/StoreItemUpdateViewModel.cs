/*
 * Wraps one release of an installer and passes its fields through read-only. The installer view
 * model sorts these by PackageVersion with UpdateVersion as fallback. The download view model
 * checks Architecture for compatibility and uses PackageName and the version to compare with the
 * installed package.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.UI
{
    public class StoreItemUpdateViewModel : BaseViewModel
    {
        private readonly StoreItemUpdate _update;

        public StoreItemUpdateViewModel(StoreItemUpdate update)
        {
            _update = update;
        }
        public string Architecture => _update.Architecture;
        public string UpdateVersion => _update.UpdateVersion;
        public ulong InstalledSize => _update.InstalledSize;
        public string ReleaseNotes => _update.ReleaseNotes;
        public DateTime ReleaseDate => _update.ReleaseDate;
        public string HardwareSupport => _update.HardwareSupport;
        public string SoftwareSupport => _update.SoftwareSupport;
        public string PackageName => _update.PackageName;
        public string PackageDisplay => _update.PackageDisplay;
        public string PackageVersion => _update.PackageVersion;
        public List<StoreMetadata> Metadata => _update.Metadata;
        public List<StoreIdValue> SupportedOs => _update.SupportedOs;
        /// <summary>
        /// Returns the model object itself, not a view model, unlike OnlineInstaller on the
        /// installer view model.
        /// </summary>
        public StoreItemFeedInstaller OfflineInstaller => _update.OfflineInstaller;
    }
}
