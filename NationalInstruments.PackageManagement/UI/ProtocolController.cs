namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Identifies what controller should be used to handle the URI
    /// </summary>
    public enum ProtocolController
    {
        /// <summary>
        /// **DO NOT USE**
        /// </summary>
        NotSet,
        
        /// <summary>
        /// Identifies that the details of a store item should be displayed
        /// </summary>
        DisplayStoreItem,
        
        /// <summary>
        /// Identifies that a store item install should be attempted
        /// </summary>
        InstallStoreMajorVersion,
        
        /// <summary>
        /// Identifies that the package manager should launch the Store Search
        /// </summary>
        SearchStoreItem
    }
}
