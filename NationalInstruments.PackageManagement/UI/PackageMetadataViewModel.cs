namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// The metadata of an installed package.
    /// </summary>
    public class PackageMetadataViewModel : BaseViewModel
    {
        /// <summary>
        /// The installed version, compared against store versions by the package version comparer.
        /// </summary>
        public string Version { get; set; }
    }
}
