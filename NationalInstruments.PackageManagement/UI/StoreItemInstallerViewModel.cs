/*
 * Wraps one store installer and converts its configuration, online installer, feeds, updates and
 * suite contents into view models at construction. Updates are sorted ascending with the shared
 * version comparer, so the last entry is the latest and the release notes list runs newest first.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.UI
{
    public class StoreItemInstallerViewModel : BaseViewModel
    {
        private readonly IComparer<string> _versionComparer;
        private readonly StoreItemInstaller _installer;

        public StoreItemInstallerViewModel(StoreItemInstaller installer, IComparer<string> versionComparer)
        {
            _versionComparer = versionComparer;
            _installer = installer;
            // A null configuration stays null, and the download view model then treats the
            // installer as having no bitness and no language.
            Configuration = installer.Configuration != null ? new StoreItemInstallerConfigurationViewModel(installer.Configuration) : null;
            OnlineInstaller = installer.OnlineInstaller != null ? new StoreItemFeedInstallerViewModel(installer.OnlineInstaller) : null;

            // Repositories is left as a lazy query, so each enumeration creates new feed view
            // models. Updates and SuiteContents are materialized lists.
            Repositories = _installer.Repositories?.Select(repository => new StoreItemFeedViewModel(repository));
            
            // The sort key prefers PackageVersion, then UpdateVersion, then an empty string. This
            // matches the version choice the download view model makes when comparing with the
            // installed package.
            Updates = _installer.Updates?.OrderBy(update => update.PackageVersion ?? update.UpdateVersion ?? string.Empty, _versionComparer)
                .Select(minorRelease => new StoreItemUpdateViewModel(minorRelease))
                .ToList()
                .AsReadOnly();

            SuiteContents = _installer.SuiteContents?.Select(suiteContent => new StoreItemSuiteContentViewModel(suiteContent))
                .ToList();
        }

        public string Guid => _installer.Guid;
        public StoreItemInstallerConfigurationViewModel Configuration { get; }
        public StoreItemFeedInstallerViewModel OnlineInstaller { get; }
        public IEnumerable<StoreItemFeedViewModel> Repositories { get; }
        public IReadOnlyList<StoreItemUpdateViewModel> Updates { get; }
        /// <summary>
        /// Null when there are no updates or the update list is null; the download view model
        /// reports incomplete store data in that case.
        /// </summary>
        public StoreItemUpdateViewModel LatestUpdate => Updates?.LastOrDefault();
        public IEnumerable<StoreItemSuiteContentViewModel> SuiteContents { get; }

        public IEnumerable<TwoPartMessage> ReleaseNotes
        {
            get
            {
                if (Updates != null)
                {
                    // Reverse walks from newest to oldest. The message header uses UpdateVersion
                    // even when sorting used PackageVersion.
                    foreach (var update in Updates.Reverse())
                    {
                        yield return new TwoPartMessage(update.UpdateVersion, update.ReleaseNotes);
                    }
                }
            }
        }
    }
}
