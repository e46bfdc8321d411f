using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Model for an specific installer link contained within a given store item download.
    /// </summary>
    [DataContract]
    public class StoreItemInstaller
    {
        /// <summary>
        /// Gets or sets the guid for the specific installation.
        /// </summary>
        [DataMember(Name = "guid")]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the configuration for the specific installer.
        /// </summary>
        [DataMember(Name = "configuration")]
        public StoreItemInstallerConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets or sets the online installer.
        /// </summary>
        [DataMember(Name = "onlineInstaller")]
        public StoreItemFeedInstaller OnlineInstaller { get; set; }

        /// <summary>
        /// Gets or sets the repositories containing more dependencies.
        /// </summary>
        [DataMember(Name = "repositories")]
        public List<StoreItemFeed> Repositories { get; set; }

        /// <summary>
        /// Gets or sets the updates, more specifically the versions of the products.
        /// </summary>
        [DataMember(Name = "updates")]
        public List<StoreItemUpdate> Updates { get; set; }

        /// <summary>
        /// Gets or sets the contents of this download if it is a suite
        /// </summary>
        [DataMember(Name = "suiteContents")]
        public List<StoreItemSuiteContent> SuiteContents { get; set; }
    }
}
