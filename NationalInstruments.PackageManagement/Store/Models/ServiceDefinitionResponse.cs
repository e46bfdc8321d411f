using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining the service definition response.
    /// </summary>
    [DataContract]
    public class ServiceDefinitionResponse
    {
        /// <summary>
        /// The wire key is singular and capitalized, unlike the camelCase keys elsewhere.
        /// Deserialization leaves Services null if the key's case differs.
        /// </summary>
        [DataMember(Name = "Service")]
        public List<ServiceDefinition> Services { get; set; }
    }

    /// <summary>
    /// Class defining a service
    /// </summary>
    [DataContract]
    public class ServiceDefinition
    {
        [DataMember(Name = "name")]
        public String Name { get; set; }

        /// <summary>
        /// Each entry pairs a Base with a BaseInternal. Both come from the same response, so a
        /// caller picks one per request.
        /// </summary>
        [DataMember(Name = "serviceId")]
        public String ServiceId { get; set; }

        /// <summary>
        /// Gets or sets base url for downloading products.
        /// </summary>
        [DataMember(Name = "base")]
        public String Base { get; set; }

        /// <summary>
        /// Gets or sets base internal url, used for preview requests instead of <see cref="Base"/>.
        /// </summary>
        [DataMember(Name = "baseInternal")]
        public String BaseInternal { get; set; }

        /// <summary>
        /// Gets or sets the REST API version.
        /// </summary>
        [DataMember(Name = "version")]
        public String Version { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether: service is enabled.
        /// </summary>
        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }
    }
}
