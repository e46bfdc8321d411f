using System.Collections.Generic;
using NationalInstruments.PackageManagement.UI;

namespace NationalInstruments.PackageManagement.Models
{
    /// <summary>
    /// The package manager's model of the installed packages, as the store view models use it.
    /// </summary>
    public interface IPackageManagerModel
    {
        /// <summary>
        /// Returns a comparer for package version strings. ignoreEpoch chooses whether the epoch
        /// part takes part in the comparison.
        /// </summary>
        IComparer<string> CreatePackageVersionComparer(bool ignoreEpoch);

        /// <summary>
        /// Takes an architecture string such as StoreItemUpdate.Architecture.
        /// </summary>
        bool IsCompatiblePackageArchitecture(string architecture);

        /// <returns>The installed package's metadata, or null when the package is not installed.</returns>
        PackageMetadataViewModel GetInstalledPackageMetadata(string packageName);
    }
}
