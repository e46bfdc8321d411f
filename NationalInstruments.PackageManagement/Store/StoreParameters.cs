using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Container for storing get and post parameters for the store api.
    /// </summary>
    public class StoreParameters
    {
        /// <summary>
        /// NameValueCollection keeps several values per key, and the setters below use Add, so
        /// setting a property twice appends a second value instead of replacing the first.
        /// </summary>
        private NameValueCollection _getParameters;
        private string _itemId;

        /// <summary>
        /// Initializes a new instance of <see cref="StoreParameters"/>.
        /// </summary>
        public StoreParameters()
        {
            _getParameters = new NameValueCollection();
            AdditionalHeaders = new Dictionary<string, string>();
        }

        /// <summary>
        /// Parameters to be used with Post requests.
        /// </summary>
        public StoreSearchParameters SearchParameters { get; set; }

        /// <summary>
        /// Analytics to be used for download started requests.
        /// </summary>
        public AnalyticsDownloadStarted AnalyticsDownloadStarted { get; set; }

        /// <summary>
        /// Analytics to be used for download completed requests.
        /// </summary>
        public AnalyticsDownloadCompleted AnalyticsDownloadCompleted { get; set; }

        /// <summary>
        /// Gets all parameters for this request in the format of "?key1=value1&**key2=value2".
        /// </summary>
        public string GetParameters =>
            _getParameters.Count > 0
                ? "?" + string.Join(
                    "&",
                    _getParameters.AllKeys.SelectMany(
                        key => _getParameters.GetValues(key), (key, value) =>
                            $"{System.Uri.EscapeDataString(key)}={System.Uri.EscapeDataString(value)}").ToArray())
                : string.Empty;

        /// <summary>
        /// The name of the package to be targeted.
        /// </summary>
        public string PackageName
        {
            // With two values under one key, Get returns them joined by a comma, for example
            // "a,b".
            get => _getParameters.Get("packageName");
            set => _getParameters.Add("packageName", value);
        }

        /// <summary>
        /// A query specifying what to search for.
        /// </summary>
        public string Query
        {
            get => _getParameters.Get("query");
            set => _getParameters.Add("query", value);
        }

        /// <summary>
        /// Number of items per page.
        /// </summary>
        public int PageSize
        {
            get
            {
                // A missing key or an unparsable value gives 0, so 0 also means "not set". Two
                // stored values such as "10,20" also give 0.
                int.TryParse(_getParameters.Get("pagesize"), out int result);
                return result;
            }
            set => _getParameters.Add("pagesize", value.ToString());
        }

        /// <summary>
        /// The page number to request.
        /// </summary>
        public int PageNumber
        {
            get
            {
                int.TryParse(_getParameters.Get("pagenumber"), out int result);
                return result;
            }
            set => _getParameters.Add("pagenumber", value.ToString());
        }

        /// <summary>
        /// Versioned product id to use for analytics.
        /// </summary>
        public string ProductVersionedId
        {
            get => _getParameters.Get("productVersionedId");
            set => _getParameters.Add("productVersionedId", value);
        }

        /// <summary>
        /// Item id to use as search criteria.
        /// </summary>
        public int ItemId
        {
            // ItemId is kept apart from _getParameters, so it never appears in GetParameters.
            get
            {
                // Returns 0 until a value has been set.
                int.TryParse(_itemId, out int result);
                return result;
            }
            set => _itemId = value.ToString();
        }

        /// <summary>
        /// Added headers to be used during request.
        /// </summary>
        public Dictionary<string, string> AdditionalHeaders { get; private set; }

        /// <summary>
        /// Adds a parameter for this request.
        /// </summary>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="value">Value of the parameter.</param>
        public void AddGetParameter(string name, string value)
        {
            _getParameters.Add(name, value);
        }

        /// <summary>
        /// Removes a parameter for this request.
        /// </summary>
        /// <param name="name">The name of the parameter to remove.</param>
        public void RemoveGetParameter(string name)
        {
            // Removes every value stored under this name.
            _getParameters.Remove(name);
        }

        /// <summary>
        /// Adds a header to be used during the request.
        /// </summary>
        /// <param name="name">Name of the header.</param>
        /// <param name="value">Value of the header.</param>
        public void AddAdditionalHeader(string name, string value)
        {
            // The indexer replaces an existing header of the same name, unlike AddGetParameter,
            // which accumulates.
            AdditionalHeaders[name] = value;
        }

        /// <summary>
        /// Creates a disposable http content containing post parameters.
        /// </summary>
        /// <returns>Http content or null if no post parameters.</returns>
        public HttpContent CreateDisposablePostParameters()
        {
            // At most one body is sent. SearchParameters wins over AnalyticsDownloadStarted, which
            // wins over AnalyticsDownloadCompleted. Any others that are set are dropped.
            string postParameters = null;

            if (SearchParameters != null)
            {
                postParameters = JsonSerializer.Serialize(SearchParameters);
            }
            else if (AnalyticsDownloadStarted != null)
            {
                postParameters = JsonSerializer.Serialize(AnalyticsDownloadStarted);
            }
            else if (AnalyticsDownloadCompleted != null)
            {
                postParameters = JsonSerializer.Serialize(AnalyticsDownloadCompleted);
            }

            // Returns null when nothing is set or serialization yields an empty string. The caller
            // owns the returned content and must dispose it.
            return string.IsNullOrEmpty(postParameters)
                ? null
                : new StringContent(postParameters, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Parameters to specify for Post requests.
        /// </summary>
        [DataContract]
        public class StoreSearchParameters
        {
            /// <summary>
            /// Initialize a new instance of <see cref="StoreSearchParameters"/>.
            /// </summary>
            public StoreSearchParameters()
            {
                // Starts with an empty list, so categories can be added without a null check.
                Categories = new List<string>();
            }

            /// <summary>
            /// List of categories to search for packages.
            /// </summary>
            [DataMember(Name = "categories")]
            public List<string> Categories { get; set; }
        }

        /// <summary>
        /// Filters used during a search.
        /// </summary>
        [DataContract]
        public class StoreSearchFilter
        {
            /// <summary>
            /// Initializes a new instance of <see cref="StoreSearchFilter"/>.
            /// </summary>
            public StoreSearchFilter()
            {
                // Starts with an empty list, so values can be added without a null check.
                Values = new List<StoreSearchFilterValue>();
            }

            /// <summary>
            /// Filter id.
            /// </summary>
            [DataMember(Name = "id")]
            public string Id { get; set; }

            /// <summary>
            /// List of values to match.
            /// </summary>
            [DataMember(Name = "values")]
            public List<StoreSearchFilterValue> Values { get; set; }
        }

        /// <summary>
        /// Filter values to filter by.
        /// </summary>
        [DataContract]
        public class StoreSearchFilterValue
        {
            /// <summary>
            /// Value to filter by.
            /// </summary>
            [DataMember(Name = "value")]
            public string Value { get; set; }
        }
    }
}
