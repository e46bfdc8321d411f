/*
 * Data contract for a download-completed analytics event. Status travels as an uppercase string
 * that the serialization callbacks convert to and from the enum.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    [DataContract]
    public class AnalyticsDownloadCompleted
    {
        [DataMember(Name = "profileId")]
        public string ProfileId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        /// <summary>
        /// This private member is what goes on the wire. The Status enum itself is never
        /// serialized.
        /// </summary>
        [DataMember(Name = "status")]
        private string StatusString { get; set; }

        [IgnoreDataMember]
        public AnalyticsDownloadCompletedStatus Status { get; set; }

        [DataMember(Name = "itemUrl")]
        public string ItemUrl { get; set; }

        [DataMember(Name = "downloadedPackages")]
        public List<AnalyticsDownloadedPackage> DownloadedPackages { get; set; }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // Runs before each write. For example, Succeeded is written as "SUCCEEDED", so
            // StatusString is stale until serialization.
            this.StatusString = this.Status.ToString().ToUpper();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Parsing ignores case. A missing, empty or unrecognized status string becomes
            // Succeeded, so reading never fails on this field.
            this.Status = !String.IsNullOrEmpty(this.StatusString) && Enum.TryParse(this.StatusString, true, out AnalyticsDownloadCompletedStatus status) ? status : AnalyticsDownloadCompletedStatus.Succeeded;
        }
    }
}
