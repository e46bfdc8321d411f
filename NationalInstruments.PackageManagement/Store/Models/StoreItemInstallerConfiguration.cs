using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Model for InstallerConfiguration.
    /// </summary>
    [DataContract]
    public class StoreItemInstallerConfiguration
    {
        /// <summary>
        /// Gets or sets the supported languages for this specific installer.
        /// </summary>
        [DataMember(Name = "languages")]
        public List<StoreIdValue> Languages { get; set; }

        /// <summary>
        /// Gets or sets the supported bitnesses for this specific installer.
        /// </summary>
        [DataMember(Name = "bitnesses")]
        public List<StoreIdValue> Bitnesses { get; set; }
    }
}
