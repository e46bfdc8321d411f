using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining a store item.
    /// </summary>
    [DataContract]
    public class StoreItem
    {
        /// <summary>
        /// The format of the last updated date.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ssK";

        /// <summary>
        /// Gets or sets the store item ID.
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the store item name.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the short description of the store item.
        /// </summary>
        [DataMember(Name = "shortDescription")]
        public string ShortDescription { get; set; }

        /// <summary>
        /// Gets or sets the long description of the store item.
        /// </summary>
        [DataMember(Name = "longDescription")]
        public string LongDescription { get; set; }

        /// <summary>
        /// Gets or sets JSON's version of what the last modified date, as a string, is.
        /// Only use this for changing to a C# datetime version and back for parsing.
        /// </summary>
        [DataMember(Name = "lastUpdated")]
        private string LastUpdatedString { get; set; }

        /// <summary>
        /// Gets or sets the last date the store item was modified.
        /// </summary>
        [IgnoreDataMember]
        public DateTime LastUpdated
        {
            get
            {
                DateTime dtDate;

                // The string must match DateTimeFormat exactly, for example
                // "2021-03-04T05:06:07Z". AssumeUniversal reads a value without an offset as UTC.
                // Without AdjustToUniversal, the result is converted to local time with Kind
                // Local.
                DateTime.TryParseExact(this.LastUpdatedString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal, out dtDate);

                // A null or non-matching string does not throw. dtDate is then DateTime.MinValue,
                // so a missing date cannot be told apart from 0001-01-01.
                return dtDate;
            }
            set
            {
                // The K specifier writes the value's Kind: Utc gives "Z", Local gives an offset
                // such as "+02:00", and Unspecified gives no offset. A value read through the
                // getter is Local, so it is written back with the local offset.
                this.LastUpdatedString = value.ToString(StoreItem.DateTimeFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the non-versioned product id of the store item.
        /// </summary>
        [DataMember(Name = "productNonVersionedId")]
        public string ProductNonVersionedId { get; set; }

        /// <summary>
        /// Gets or sets the vendor of the store item.
        /// </summary>
        [DataMember(Name = "company")]
        public StoreIdValue Company { get; set; }

        /// <summary>
        /// Gets or sets the package URI for the store item.
        /// </summary>
        [DataMember(Name = "nipkgUrl")]
        public string NipkgUrl { get; set; }

        /// <summary>
        /// Gets or sets the icon for the store item.
        /// </summary>
        [DataMember(Name = "icon")]
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets JSON's version of whether the store item is visible in the UI.
        /// </summary>
        [DataMember(Name = "isVisible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the associated categories.
        /// </summary>
        [DataMember(Name = "categories")]
        public List<StoreIdValue> Categories { get; set; }

        /// <summary>
        /// Gets or sets the associated metadata.
        /// </summary>
        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }

        /// <summary>
        /// Gets or sets the associated download items.
        /// </summary>
        [DataMember(Name = "downloadItems")]
        public List<StoreItemDownload> DownloadItems { get; set; }

        /// <summary>
        /// Gets or sets whether this package is a suite or not
        /// </summary>
        [DataMember(Name = "isSuite")]
        public bool IsSuite { get; set; }

        /// <summary>
        /// Gets the first associated category id.
        /// </summary>
        /// <returns>The first associated category id.</returns>
        public string GetFirstCategoryId()
        {
            // A null list and an empty list both give string.Empty.
            if(this.Categories?.Count > 0)
            {
                // Only the first category counts, and its Id may itself be null.
                return this.Categories[0].Id;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
