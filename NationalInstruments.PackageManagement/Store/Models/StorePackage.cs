using System;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining a store package.
    /// </summary>
    [DataContract]
    public class StorePackage
    {
        /// <summary>
        /// Gets or sets the package name.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        [DataMember(Name = "version")]
        public string Version { get; set; }
    }
}
