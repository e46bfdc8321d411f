using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Model for an online or offline installer.
    /// </summary>
    [DataContract]
    public class StoreItemFeedInstaller
    {
        /// <summary>Gets or sets the path to download the installer.</summary>
        [DataMember(Name = "installerPath")]
        public string InstallerPath { get; set; }

        /// <summary>Gets or sets the size of the download.</summary>
        [DataMember(Name = "installerSize")]
        public long InstallerSize { get; set; }
    }
}
