namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// What can be done with the selected installer of a store item download.
    /// </summary>
    public enum StoreItemDownloadState
    {
        /// <summary>
        /// Installable means no package of that name is installed. Upgradable, Removable and
        /// UnactionableOlderThanInstalledVersion mean the store version is newer than, equal to or
        /// older than the installed one.
        /// </summary>
        Installable,
        Upgradable,
        Removable,
        UnactionableOlderThanInstalledVersion,
        UnactionableArchitectureIncompatible,
        UnactionableIncompleteStoreData,
    }
}
