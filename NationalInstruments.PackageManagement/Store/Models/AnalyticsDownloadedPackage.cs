/*
 * Data contract for one downloaded package in a completed event. The serialization callbacks keep
 * string wire fields in step with the typed Bytes, Start and Complete properties.
 */
using System;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    [DataContract]
    public class AnalyticsDownloadedPackage
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "architecture")]
        public string Architecture { get; set; }

        [DataMember(Name = "bytes")]
        public string BytesString { get; set; }

        [IgnoreDataMember]
        public UInt64 Bytes { get; set; }

        [DataMember(Name = "start")]
        private string StartString { get; set; }

        [IgnoreDataMember]
        public DateTime Start { get; set; }

        [DataMember(Name = "complete")]
        private string CompleteString { get; set; }

        [IgnoreDataMember]
        public DateTime Complete { get; set; }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // "D" gives plain digits with no grouping or exponent. Convert.ToUInt64 with base 10
            // reads that form back.
            this.BytesString = this.Bytes.ToString("D");  // force decimal
            this.StartString = this.Start.ToString("O");  // round-trip format
            this.CompleteString = this.Complete.ToString("O");  // round-trip format
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // An empty or missing value gives 0. A non-numeric or out-of-range string throws from
            // Convert.ToUInt64 and aborts deserialization.
            this.Bytes = String.IsNullOrEmpty(this.BytesString) ? 0 : Convert.ToUInt64(this.BytesString, 10);  // always decimal
            // An empty value gives DateTime.MinValue. Otherwise DateTime.Parse reads the "O" text
            // written by OnSerializing.
            this.Start = String.IsNullOrEmpty(this.StartString) ? default(DateTime) : DateTime.Parse(this.StartString);
            this.Complete = String.IsNullOrEmpty(this.CompleteString) ? default(DateTime) : DateTime.Parse(this.CompleteString);
        }
    }
}
