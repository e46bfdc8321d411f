using NationalInstruments.PackageManagement.Models;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// The package manager application that shows the view models; it hands itself in.
    /// </summary>
    public interface IApplicationContext
    {
        /// <summary>
        /// Gives the view models version comparison, architecture checks and lookup of installed
        /// packages.
        /// </summary>
        IPackageManagerModel PackageManagerModel { get; }
    }
}
