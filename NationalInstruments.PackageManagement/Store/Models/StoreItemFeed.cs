using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Model for PackageFeed.
    /// </summary>
    [DataContract]
    public class StoreItemFeed
    {
        /// <summary>Gets or sets the package name containing this item.</summary>
        [DataMember(Name = "packageName")]
        public string PackageName { get; set; }

        /// <summary>Gets or sets the path to retrieve this feed.</summary>
        [DataMember(Name = "repositoryPath")]
        public string Path { get; set; }

        /// <summary>Gets or sets the type of feed.</summary>
        [DataMember(Name = "feedType")]
        public string FeedType { get; set; }
    }
}
