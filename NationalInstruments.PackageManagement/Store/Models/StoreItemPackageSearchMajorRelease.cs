/*
 * Maps one major release from a store package search to and from JSON. The last-updated time is
 * stored as its raw string and converted only when LastUpdated is read or set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
  /// <summary>
  /// A product that has a product line filter, its product line version and from which you can install major versions.
  /// </summary>
  [DataContract]
  public class StoreItemPackageSearchMajorRelease
  {
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "name")]
    public string Name { get; set; }

    /// <summary>
    /// Private but serialized, so the wire string round-trips unchanged even when it cannot be
    /// parsed.
    /// </summary>
    [DataMember(Name = "itemLastUpdated")]
    private string LastUpdatedString { get; set; }

    [IgnoreDataMember]
    public DateTime LastUpdated
    {
      get
      {
        DateTime converted;
        // The parse result is ignored, so a missing or malformed string yields DateTime.MinValue.
        // AssumeUniversal reads a value without an offset as UTC and returns it in local time.
        DateTime.TryParseExact(LastUpdatedString, StoreItem.DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out converted);
        return converted;
      }
      // Uses the same format and the invariant culture so the getter can parse the value back.
      set => LastUpdatedString = value.ToString(StoreItem.DateTimeFormat, CultureInfo.InvariantCulture);
    }

    [DataMember(Name = "isSuite")]
    public bool IsSuite { get; set; }

    [DataMember(Name = "majorVersion")]
    public string MajorVersion { get; set; }

    [DataMember(Name = "vppPackageName")]
    public string VirtualProductPackageName { get; set; }

    [DataMember(Name = "vppPackageVersion", IsRequired = false)]
    public string VirtualProductPackageVersion { get; set; }
    
    [DataMember(Name = "matchedPackages")]
    public List<StorePackage> MatchedPackages { get; set; }

    [DataMember(Name = "repositories")]
    public List<StoreItemFeed> Feeds { get; set; }
  }
}
