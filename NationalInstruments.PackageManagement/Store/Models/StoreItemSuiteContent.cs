using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining a suite content.
    /// </summary>
    [DataContract]
    public class StoreItemSuiteContent
    {
        /// <summary>
        /// Gets or sets the package store id.
        /// </summary>
        [DataMember(Name = "storeItemId")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the suite content name.
        /// </summary>
        [DataMember(Name = "productName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the shortDescription of the suite content.
        /// </summary>
        [DataMember(Name = "shortDescription")]
        public string ShortDescription { get; set; }

        /// <summary>
        /// Gets or sets the download version of the suite content.
        /// </summary>
        [DataMember(Name = "downloadItemVersion")]
        public string DownloadItemVersion { get; set; }

        /// <summary>
        /// Gets or sets JSON's version of what the last updated date, as a string, is.
        /// Only use this for changing to a C# datetime version and back for parsing.
        /// </summary>
        [DataMember(Name = "updateDate")]
        private string UpdateDateString { get; set; }

        /// <summary>
        /// Gets or sets the last date the product was updated.
        /// </summary>
        [IgnoreDataMember]
        public DateTime UpdateDate
        {
            get
            {
                // TryParseExact always assigns dtDate, and sets it to DateTime.MinValue when
                // parsing fails.
                DateTime dtDate;

                // The wire key is "updateDate" but the layout is StoreItem's. The string must
                // match "yyyy-MM-ddTHH:mm:ssK" exactly, for example "2021-03-04T05:06:07Z". A
                // value without an offset is taken as UTC and the result is converted to local
                // time.
                DateTime.TryParseExact(this.UpdateDateString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal, out dtDate);

                // A missing date comes back as 0001-01-01 rather than throwing, so callers cannot
                // tell it apart from that real date.
                return dtDate;
            }
            set
            {
                // Written with the value's own Kind. A Utc value ends in "Z", a Local value ends
                // in its offset, and an Unspecified value has no offset, which a reader then takes
                // as UTC.
                this.UpdateDateString = value.ToString(StoreItem.DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the product associated with the package.
        /// </summary>
        [DataMember(Name = "packageName")]
        public string PackageName { get; set; }

        /// <summary>
        /// Gets or sets the product version of the packages.
        /// </summary>
        [DataMember(Name = "packageVersion")]
        public string PackageVersion { get; set; }

        /// <summary>
        /// Gets or sets whether this suite content is preselected in the UI.
        /// </summary>
        [DataMember(Name = "preselected")]
        public bool Preselected { get; set; }

        /// <summary>
        /// Gets or sets the target architecture for the suite content.
        /// </summary>
        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        /// <summary>
        /// Gets or sets any feeds related to the suite content.
        /// </summary>
        [DataMember(Name = "repositories")]
        public List<StoreItemFeed> Feeds { get; set; }

        /// <summary>
        /// Gets or sets associated categories.
        /// </summary>
        [DataMember(Name = "categories")]
        public List<StoreIdValue> Categories { get; set; }

        /// <summary>
        /// Gets or sets the supported bitnesses for these package contents.
        /// </summary>
        [DataMember(Name = "bitnesses")]
        public List<StoreIdValue> Bitnesses { get; set; }
    }
}
