/*
 * Declares the async store lookups that turn a package into its feeds, its major-release search
 * entry, and a download built from that entry.
 */
namespace NationalInstruments.PackageManagement.Store
{
  using System.Collections.Generic;
  using System.Threading.Tasks;

  using NationalInstruments.PackageManagement.Store.Models;

  public interface IFeedFinderStrategy
  {
    /// <summary>
    /// Finds the feeds for the passed package.
    /// </summary>
    Task<List<StoreItemFeed>> GetStoreFeedsAsync(StorePackage package);

    /// <summary>
    /// The returned release is the input to GetStoreItemDownloadAsync.
    /// </summary>
    Task<StoreItemPackageSearchMajorRelease> GetStoreItemPackageSearchMajorReleaseAsync(StorePackage installedStorePackage);

    /// <summary>
    /// Pass the same installed package used to look up the release.
    /// </summary>
    Task<StoreItemDownload> GetStoreItemDownloadAsync(StoreItemPackageSearchMajorRelease storeItemPackageSearchMajorRelease, StorePackage installedStorePackage);
  }
}
