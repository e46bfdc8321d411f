using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining store metadata.
    /// </summary>
    [DataContract]
    public class StoreMetadata
    {
        /// <summary>
        /// Gets or sets the friendly name for the metadata.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the metadata key.
        /// </summary>
        [DataMember(Name = "key")]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the metadata value.
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
