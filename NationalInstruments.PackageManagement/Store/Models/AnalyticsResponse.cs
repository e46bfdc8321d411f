using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    ///   Class defining the response to send for analytics events
    /// </summary>
    [DataContract]
    public class AnalyticsResponse
    {
        /// <summary>
        /// Wire keys are "code" and "message"; the Name values must match the service's response.
        /// </summary>
        [DataMember(Name = "code")]
        public int Code { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
