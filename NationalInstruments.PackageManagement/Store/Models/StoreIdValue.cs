using System;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    ///   An ID - value strings pair that can be serialized as a data contract.
    /// </summary>
    [DataContract]
    public class StoreIdValue : IEquatable<StoreIdValue>
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Equal only when Id and Value both match, using ordinal string comparison. Two null
        /// fields count as matching.
        /// </summary>
        public bool Equals(StoreIdValue other)
        {
            return other != null && other.Id == this.Id && other.Value == this.Value;
        }

        public override bool Equals(object other)
        {
            return other is StoreIdValue storeIdValue && this.Equals(storeIdValue);
        }

        public override int GetHashCode()
        {
            // Matches Equals: a null field hashes as 0, so equal instances always get equal
            // hashes.
            return (Id == null ? 0 : Id.GetHashCode()) ^ (Value == null ? 0 : Value.GetHashCode());
        }
    }
}
