/*
 * Holds the top-level reply of a store package search: a total count and the returned major
 * releases.
 */
namespace NationalInstruments.PackageManagement.Store.Models
{
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  [DataContract]
  public class StorePackageSearchResponse
  {
    /// <summary>
    /// Deserialization fails if totalItems is absent.
    /// </summary>
    [DataMember(Name = "totalItems", IsRequired = true)]
    public int TotalItems { get; set; }

    [DataMember(Name = "results")]
    public List<StoreItemPackageSearchMajorRelease> Results { get; set; }
  }

}
