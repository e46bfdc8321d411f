using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining a category.
    /// </summary>
    [DataContract]
    public class StoreCategory
    {
        /// <summary>
        /// Gets or sets the category ID.
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the parent category ID.
        /// </summary>
        [DataMember(Name = "parentID")]
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets the category name.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets an optional category description.
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets any optional category metadata values.
        /// </summary>
        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }
    }
}
