using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining a downloadable item.
    /// </summary>
    [DataContract]
    public class StoreItemDownload
    {
        /// <summary>
        /// Gets or sets the download version.
        /// </summary>
        [DataMember(Name = "downloadItemVersion")]
        public string DownloadItemVersion { get; set; }

        /// <summary>
        /// Gets or sets JSON's version of what the last time this item was modified.
        /// </summary>
        [DataMember(Name = "lastUpdated")]
        private string LastUpdatedString { get; set; }

        /// <summary>
        /// Gets or sets the DateTime version of what the last time this item was modified.
        /// </summary>
        [IgnoreDataMember]
        public DateTime LastUpdated
        {
            get
            {
                DateTime dtDate;

                // Uses StoreItem's format, so both classes share one wire date layout. A null or
                // malformed string does not throw.
                DateTime.TryParseExact(this.LastUpdatedString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal, out dtDate);

                // This is DateTime.MinValue when parsing failed. Otherwise the Kind is Local,
                // converted from the written offset or from UTC when no offset was given.
                return dtDate;
            }
            set
            {
                // The offset written depends on the Kind of the value set. A Utc value gives a
                // trailing "Z", and a Local value gives its local offset. Reading it back yields
                // the same instant as a Local time.
                this.LastUpdatedString = value.ToString(StoreItem.DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the corresponding support information link.
        /// </summary>
        [DataMember(Name = "supportInfoLink")]
        public string SupportInfoLink { get; set; }

        /// <summary>
        /// Gets or sets optional Corresponding ReadMe Link.
        /// </summary>
        [DataMember(Name = "readMeLink", IsRequired = false)]
        public string ReadMeLink { get; set; }

        /// <summary>
        /// Gets or sets whether this download is visible in the UI.
        /// </summary>
        [DataMember(Name = "isVisible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the versioned product id of this download.
        /// </summary>
        [DataMember(Name = "productVersionedId")]
        public String ProductVersionedId { get; set; }

        /// <summary>
        /// Gets or sets the corresponding installers for various languages, bitnesses, and operating systems.
        /// </summary>
        [DataMember(Name = "installers")]
        public List<StoreItemInstaller> Installers { get; set; }

        /// <summary>
        /// Gets or sets the relevant GUIDs for the product.
        /// </summary>
        [DataMember(Name = "guid")]
        public List<string> Guids { get; set; }
    }
}
