/*
 * Data contract for a download-started analytics event. It has five plain string fields, matching
 * the first identifying fields of the completed event but without status or per-package details.
 */
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    [DataContract]
    public class AnalyticsDownloadStarted
    {
        [DataMember(Name = "profileId")]
        public string ProfileId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        [DataMember(Name = "itemUrl")]
        public string ItemUrl { get; set; }
    }
}
