using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Model for PackageUpdate.
    /// </summary>
    [DataContract]
    public class StoreItemUpdate
    {
        /// <summary>
        /// Gets or sets the architecture for the given version.
        /// </summary>
        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        /// <summary>
        /// Gets or sets the version of this particular package update.
        /// </summary>
        [DataMember(Name = "updateVersion")]
        public string UpdateVersion { get; set; }

        /// <summary>
        /// Gets or sets the installed bytes for everything required by the package version.
        /// </summary>
        [DataMember(Name = "installedSize")]
        public UInt64 InstalledSize { get; set; }

        /// <summary>
        /// Gets or sets additional notes of significance regarding this particular update.
        /// </summary>
        [DataMember(Name = "releaseNotes")]
        public string ReleaseNotes { get; set; }

        /// <summary>
        /// Gets or sets JSON's version of what the date of release is.
        /// </summary>
        [DataMember(Name = "releaseDate")]
        private string ReleaseDateString { get; set; }

        /// <summary>
        /// Gets the DateTime version of what the date of release is.
        /// </summary>
        [IgnoreDataMember]
        public DateTime ReleaseDate
        {
            // There is no setter, so ReleaseDateString is filled only by deserialization.
            // Serializing an instance writes the received string back unchanged.
            get
            {
                DateTime dtDate;

                // Parsed with StoreItem's format, for example "2021-03-04T05:06:07Z".
                // AssumeUniversal treats a value without an offset as UTC, and the result is
                // converted to local time.
                DateTime.TryParseExact(this.ReleaseDateString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal, out dtDate);

                // When the release date is missing or does not match the format exactly, this
                // returns DateTime.MinValue instead of throwing. Compare against that value before
                // showing or sorting by release date.
                return dtDate;
            }
        }

        /// <summary>
        /// Gets or sets the hardware support for the package. This is for what the front end will display.
        /// </summary>
        [DataMember(Name = "hardwareSupport")]
        public string HardwareSupport { get; set; }

        /// <summary>
        /// Gets or sets the software support this package meets
        /// </summary>
        [DataMember(Name = "softwareSupport")]
        public string SoftwareSupport { get; set; }

        /// <summary>
        /// Gets or sets the package name.
        /// </summary>
        [DataMember(Name = "packageName")]
        public string PackageName { get; set; }

        /// <summary>
        /// Gets or sets the human readable name of this package.
        /// </summary>
        [DataMember(Name = "packageDisplay")]
        public string PackageDisplay { get; set; }

        /// <summary>
        /// Gets or sets the version of the package.
        /// </summary>
        [DataMember(Name = "packageVersion")]
        public string PackageVersion { get; set; }

        /// <summary>
        /// Gets or sets the details for using offline installers.
        /// </summary>
        [DataMember(Name = "offlineInstaller")]
        public StoreItemFeedInstaller OfflineInstaller { get; set; }

        /// <summary>
        /// Gets or sets the metadata of this update.
        /// </summary>
        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }

        /// <summary>
        /// Gets or sets the operating systems that this particular item is supported on
        /// </summary>
        [DataMember(Name = "supportedOS")]
        public List<StoreIdValue> SupportedOs { get; set; }
    }
}
