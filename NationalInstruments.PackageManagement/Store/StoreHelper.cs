using NationalInstruments.PackageManagement.Store.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Utilities for calling the store API
    /// </summary>
    public class StoreHelper : IFeedFinderStrategy
    {
        #region Fields

        /// <summary>
        /// Each constructor sets only one of these two fields. When only the source is given, the
        /// api is fetched on first use and kept afterwards.
        /// </summary>
        private readonly Func<Task<StoreApi>> _storeApiSource;
        private StoreApi _storeApi;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreHelper"/> class.
        /// </summary>
        /// <param name="storeApi">The store API.</param>
        public StoreHelper(StoreApi storeApi)
        {
            _storeApi = storeApi;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreHelper"/> class.
        /// </summary>
        /// <param name="storeApiSource">The store API source.</param>
        public StoreHelper(Func<Task<StoreApi>> storeApiSource)
        {
            _storeApiSource = storeApiSource;
        }

        #endregion Constructor

        #region Methods

        /// <inheritdoc cref="IFeedFinderStrategy.GetStoreFeedsAsync(StorePackage)"/>
        public async Task<List<StoreItemFeed>> GetStoreFeedsAsync(StorePackage installedStorePackage)
        {
            // Never null when the search completes: with no matching result the search returns a
            // release whose feed list is empty.
            var storeItemPackageSearchMajorRelease = await GetStoreItemPackageSearchMajorReleaseAsync(installedStorePackage);
            var storeFeeds = storeItemPackageSearchMajorRelease.Feeds;
            var count = storeFeeds.Count;
            return storeFeeds;
        }

        /// <summary>
        /// Search the store for the ItemId of a given <see cref="StorePackage" />
        /// </summary>
        /// <param name="installedStorePackage"><see cref="StorePackage"/> to use as search criteria</param>
        /// <returns>
        /// Match from <see cref="StoreApi.GetItemAsync(StoreParameters)" />
        /// </returns>
        /// <remarks>Throws exception if unable to initialize <see cref="StoreApi" /></remarks>
        public async Task<StoreItemPackageSearchMajorRelease> GetStoreItemPackageSearchMajorReleaseAsync(StorePackage installedStorePackage)
        {
            // If the source throws, the exception reaches the caller and the field stays null, so
            // the next call asks the source again. Two calls running at once may each invoke the
            // source.
            if (_storeApi == null)
            {
                _storeApi = await _storeApiSource();
            }

            var storeParameters = new StoreParameters
            {
                PackageName = installedStorePackage.Name
            };

            var searchResults = await _storeApi.SearchPackageAsync(storeParameters);
            // A result must name the installed package and list its exact version among the
            // matched packages; the first such result wins. With no match, a new release with an
            // empty feed list and its Id left at the default is returned.
            return searchResults.Results.Where(
                r => r.MatchedPackages.Any(
                        p => p.Version == installedStorePackage.Version))
                .FirstOrDefault(
                    r => r.VirtualProductPackageName == installedStorePackage.Name)
                        ?? new StoreItemPackageSearchMajorRelease { Feeds = new List<StoreItemFeed>() };
        }

        /// <summary>
        /// Search the store for the StoreItemDownload of the given <see cref="StoreItemPackageSearchMajorRelease"/> and installed <see cref="StorePackage"/>
        /// </summary>
        /// <param name="storeItemPackageSearchMajorRelease"></param>
        /// <param name="installedStorePackage"></param>
        /// <returns>
        /// Match from <see cref="StoreApi.GetItemAsync(StoreParameters)" />
        /// </returns>
        /// <remarks>Throws exception if unable to initialize <see cref="StoreApi" /></remarks>
        public async Task<StoreItemDownload> GetStoreItemDownloadAsync(
            StoreItemPackageSearchMajorRelease storeItemPackageSearchMajorRelease,
            StorePackage installedStorePackage)
        {
            // Id 0 means no store item, as in the fallback release from the search. An
            // empty-version download is returned without contacting the store api.
            if (storeItemPackageSearchMajorRelease.Id == 0)
            {
                return new StoreItemDownload
                {
                    DownloadItemVersion = string.Empty
                };
            }

            if (_storeApi == null)
            {
                _storeApi = await _storeApiSource();
            }

            var storeParameters = new StoreParameters
            {
                ItemId = storeItemPackageSearchMajorRelease.Id
            };

            var storeItem = await _storeApi.GetItemAsync(storeParameters);
            // Picks the first download with an installer whose updates hold the installed
            // package's exact name and version. A null item, download list, installer list or
            // update list yields no match.
            var downloadItem = storeItem?.DownloadItems?.FirstOrDefault(
                download => download.Installers != null &&
                    download.Installers.Any(
                        installer => installer.Updates != null &&
                            installer.Updates.Any(
                                update => update.PackageName == installedStorePackage.Name
                                    && update.PackageVersion == installedStorePackage.Version)));

            // No match gives an empty-version download rather than null, the same as the zero-Id
            // case above.
            if (downloadItem == null)
            {
                return new StoreItemDownload
                {
                    DownloadItemVersion = string.Empty
                };
            }

            return downloadItem;
        }

        #endregion Methods
    }
}
