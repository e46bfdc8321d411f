using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining a filter.
    /// </summary>
    [DataContract]
    public class StoreFilter
    {
        /// <summary>
        /// Gets or sets the filter id.
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the filter name.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the filter field name.
        /// </summary>
        [DataMember(Name = "fieldName")]
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the filter description.
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value type.
        /// </summary>
        [DataMember(Name = "valueType")]
        public string ValueType { get; set; }

        /// <summary>
        /// Gets or sets any available values for the given filter.
        /// </summary>
        [DataMember(Name = "values")]
        public List<StoreMetadata> Values { get; set; }

        /// <summary>
        /// Gets or sets any metadata values.
        /// </summary>
        [DataMember(Name = "metadata")]
        public List<StoreMetadata> Metadata { get; set; }
    }
}
