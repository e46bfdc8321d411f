using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NationalInstruments.PackageManagement.Store.Models
{
    /// <summary>
    /// Class defining the store items response.
    /// </summary>
    [DataContract]
    public class StoreItemsResponse
    {
        /// <summary>
        /// Gets or sets the current page number.
        /// </summary>
        [DataMember(Name = "pageNumber")]
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets the current page size.
        /// </summary>
        [DataMember(Name = "pageSize")]
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the total number of pages.
        /// </summary>
        [DataMember(Name = "totalPages")]
        public int TotalPages { get; set; }

        /// <summary>
        /// Gets or sets the total number of Items.
        /// </summary>
        [DataMember(Name = "totalItems")]
        public int TotalItems { get; set; }

        /// <summary>
        /// Gets or sets the URL for a link to the next page.
        /// </summary>
        [DataMember(Name = "nextPage")]
        public string NextPage { get; set; }

        /// <summary>
        /// Gets or sets the URL for a link to the previous page.
        /// </summary>
        [DataMember(Name = "previousPage")]
        public string PreviousPage { get; set; }

        /// <summary>
        /// Gets or sets the URL for a link to the request.
        /// </summary>
        [DataMember(Name = "url")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets a list of store items.
        /// </summary>
        [DataMember(Name = "results")]
        public List<StoreItem> Results { get; set; }

        /// <summary>
        /// Gets or sets a list of store categories.
        /// </summary>
        [DataMember(Name = "categories")]
        public List<StoreCategory> Categories { get; set; }
    }
}
