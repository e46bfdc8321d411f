using NationalInstruments.PackageManagement.Store.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Top-level API class for the software store
    /// </summary>
    public class StoreApi : IDisposable
    {
        /// <summary>
        /// Default store service id.
        /// </summary>
        public const string StoreDefaultServiceId = "store_api_svc";
        /// <summary>
        /// The expected header for the service api key.
        /// </summary>
        public const string StoreServiceHeader = "X-NI-API-KEY";
        /// <summary>
        /// Default store service version.
        /// </summary>
        public const string StoreDefaultVersion = "2";

        /// <summary>
        /// Determines whether the object has been disposed
        /// </summary>
        protected bool _disposed;

        /// <summary>
        /// Initializes a new instance of the Software Store API wrapper class
        /// </summary>
        /// <param name="userAgent">The user agent.</param>
        /// <param name="proxyServer">The proxy server.</param>
        public StoreApi(string userAgent, string proxyServer)
            : this(userAgent, new StoreApiOptions(proxyServer: proxyServer))
        {
        }

        /// <summary>
        /// Initializes a new instance of the Software Store API wrapper class
        /// </summary>
        public StoreApi(IStoreRequestExecutor requestExecutor, string userAgent)
            : this(userAgent, new StoreApiOptions(requestExecutor: requestExecutor))
        {
        }

        /// <summary>
        /// Initializes a new instance of the Software Store API wrapper class.
        /// </summary>
        /// <param name="options">Additional options.</param>
        public StoreApi(string userAgent, StoreApiOptions options = null)
        {
            // A null options argument uses the default options.
            options = options ?? new StoreApiOptions();
            UserAgent = userAgent;
            RequestExecutor = options.RequestExecutor;

            // A registry value named StoreApiServiceIdOverride replaces the service ID. Without
            // it, "store_api_svc" is used.
            StoreServiceId = options.RegistrySource.GetRegistryValue("StoreApiServiceIdOverride") ?? StoreDefaultServiceId;
            // Both overrides are read only once, here. Setting StoreServiceId or StoreVersion
            // afterwards takes effect only if done before InitAsync.
            StoreVersion = options.RegistrySource.GetRegistryValue("StoreApiServiceVersionOverride") ?? StoreDefaultVersion;
        }

        /// <summary>
        /// Finalizes the instance
        /// </summary>
        ~StoreApi()
        {
            // Passes false so the executor, a managed object, is not disposed from the finalizer
            // thread.
            Dispose(false);
        }

        /// <summary>
        /// Path to Latest Push Path
        /// </summary>
        public bool UsePreview { get; set; }

        /// <summary>
        /// Request Executor to use to make HTTP requests
        /// </summary>
        public IStoreRequestExecutor RequestExecutor { get; set; }

        /// <summary>
        /// The timeout for store http requests.
        /// </summary>
        public TimeSpan Timeout
        {
            // The value lives in the executor, so RequestExecutor must be non-null here. Anyone
            // else using the same executor sees the change.
            get { return RequestExecutor.Timeout; }
            set { RequestExecutor.Timeout = value; }
        }

        /// <summary>
        /// Occurs when a proxy authentication is required — enables UI experience
        /// </summary>
        public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired
        {
            // Handlers are attached to the current executor. Replacing RequestExecutor afterwards
            // leaves them on the old one.
            add { RequestExecutor.ProxyAuthenticationRequired += value; }
            remove { RequestExecutor.ProxyAuthenticationRequired -= value; }
        }

        /// <summary>
        /// The service definition factory used to create the uri provider.
        /// </summary>
        public IServiceDefinitionFactory ServiceDefinitionFactory { get; protected set; }

        /// <summary>
        /// Gets or sets the user agent to use
        /// </summary>
        public string UserAgent { get; protected set; }

        /// <summary>
        /// Handles getting service paths and culture paths from the service locator.
        /// </summary>
        public StoreUriProvider UriProvider { get; protected set; }

        /// <summary>
        /// The id of the service getter.
        /// </summary>
        public string StoreServiceId { get; set; }

        /// <summary>
        /// The store service version.
        /// </summary>
        public string StoreVersion { get; set; }

        /// <summary>
        /// Initializes the StoreUriProvider using the given serviceDefinitionFactory and culture.
        /// </summary>
        public virtual async Task InitAsync(IServiceDefinitionFactory serviceDefinitionFactory, CultureInfo culture)
        {
            if (serviceDefinitionFactory == null)
            {
                throw new ArgumentNullException(nameof(serviceDefinitionFactory));
            }

            if (culture == null)
            {
                throw new ArgumentNullException(nameof(culture));
            }
            // Uses StoreServiceId, StoreVersion and RequestExecutor as they are at this moment.
            var serviceDefinition = await serviceDefinitionFactory.GetServiceDefinitionAsync(StoreServiceId, StoreVersion, RequestExecutor);
            // Both assignments happen only after the fetch succeeds, so a failed fetch leaves any
            // earlier values in place. The request methods check only UriProvider, but
            // GetJsonStringAsync also needs ServiceDefinitionFactory.
            UriProvider = new StoreUriProvider(culture, serviceDefinition);
            ServiceDefinitionFactory = serviceDefinitionFactory;
        }

        /// <summary>
        /// Gets a list of store categories
        /// </summary>
        public virtual async Task<List<StoreCategory>> GetCategoriesAsync(StoreParameters storeParameters)
        {
            // Each public request method repeats this guard before building a request.
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException(nameof(storeParameters));
            }

            // HTTP and timeout errors from the executor propagate unchanged. Only parse failures
            // are wrapped below.
            var jsonString = await GetJsonStringAsync(StoreRequestType.Categories, storeParameters);

            try
            {
                return JsonSerializer.Deserialize<List<StoreCategory>>(jsonString);
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException("GetCategories", jsonString, ex);
            }
        }

        /// <summary>
        /// Gets a list of store items.
        /// </summary>
        public virtual async Task<StoreItemsResponse> GetItemsAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException(nameof(storeParameters));
            }

            var jsonString = await GetJsonStringAsync(StoreRequestType.Items, storeParameters);

            try
            {
                return JsonSerializer.Deserialize<StoreItemsResponse>(jsonString);
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException("GetItems", jsonString, ex);
            }
        }

        /// <summary>
        /// Gets the store items
        /// </summary>
        public virtual async Task<StoreItem> GetItemAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException(nameof(storeParameters));
            }

            var jsonString = await GetJsonStringAsync(StoreRequestType.Item, storeParameters);

            // The filter lets the not-found StoreApiException through unwrapped. Any other failure
            // while parsing becomes an InvalidResponseException.
            try
            {
                var deserializedResponse = JsonSerializer.Deserialize<StoreItem>(jsonString);
                // The JSON literal null deserializes to null, which is reported as a missing item
                // under the requested ItemId.
                if (deserializedResponse == null)
                {
                    throw new StoreApiException(StoreApiException.StoreApiError.StoreItemNotFound, new[] { storeParameters.ItemId.ToString() });
                }

                return deserializedResponse;
            }
            catch (Exception ex) when (!(ex is StoreApiException))
            {
                throw new InvalidResponseException("GetItem", jsonString, ex);
            }
        }

        /// <summary>
        /// Searches for packages from a list of search terms
        /// </summary>
        public virtual async Task<StorePackageSearchResponse> SearchPackageAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException(nameof(storeParameters));
            }
            // The search term is required. The parameter name names the nested property so the
            // error points at it.
            if (storeParameters.PackageName == null)
            {
                throw new ArgumentNullException("storeParameters.PackageName");
            }

            var jsonString = await GetJsonStringAsync(StoreRequestType.SearchPackage, storeParameters);

            try
            {
                return JsonSerializer.Deserialize<StorePackageSearchResponse>(jsonString);
            }
            catch (Exception ex)
            {
                throw new InvalidResponseException("SearchPackage", jsonString, ex);
            }
        }

        /// <summary>
        /// Submits analytics to the store
        /// </summary>
        public virtual async Task<AnalyticsResponse> SubmitAnalyticsAsync(StoreParameters storeParameters)
        {
            if (UriProvider == null)
            {
                throw new InvalidOperationException("StoreApi needs to be initialized first.");
            }

            if (storeParameters == null)
            {
                throw new ArgumentNullException(nameof(storeParameters));
            }
            StoreRequestType requestType;

            // When both analytics fields are set, the download-started event decides the request
            // type.
            if (storeParameters.AnalyticsDownloadStarted != null)
            {
                requestType = StoreRequestType.AnalyticsDownloadStarted;
            }
            else if (storeParameters.AnalyticsDownloadCompleted != null)
            {
                requestType = StoreRequestType.AnalyticsDownloadCompleted;
            }
            else
            {
                throw new ArgumentException("At least one analytics field must be specified on storeParameters");
            }

            var jsonString = await GetJsonStringAsync(requestType, storeParameters);

            try
            {
                return JsonSerializer.Deserialize<AnalyticsResponse>(jsonString);
            }
            catch (Exception ex)
            {
                // The request type name serves as the request name in the error message.
                throw new InvalidResponseException(requestType.ToString(), jsonString, ex);
            }
        }

        #region IDisposable Support

        /// <inheritdoc cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the instance
        /// </summary>
        /// <param name="disposing">True if disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // The executor is disposed only on an explicit Dispose, and only once. This happens
            // even when the caller supplied the executor.
            if (!_disposed && disposing)
            {
                RequestExecutor.Dispose();
            }

            // Set on both paths, so a second Dispose call does nothing.
            _disposed = true;
        }

        #endregion IDisposable Support

        /// <summary>
        /// Callers must have checked UriProvider first. ServiceDefinitionFactory is also used
        /// unchecked.
        /// </summary>
        private async Task<string> GetJsonStringAsync(StoreRequestType requestType, StoreParameters storeParameters)
        {
            var storeUri = UriProvider.GetStoreUri(requestType, storeParameters, UsePreview);
            // Later writes win, so the order is User-Agent, then the per-request headers, then the
            // service headers. A caller's X-NI-API-KEY or User-Agent is therefore replaced by a
            // service header with the same key.
            var additionalHeaders = new Dictionary<string, string> { { "User-Agent", UserAgent } };
            // AdditionalHeaders must not be null, because foreach over null throws
            // NullReferenceException.
            foreach (var additionalHeader in storeParameters.AdditionalHeaders)
            {
                additionalHeaders[additionalHeader.Key] = additionalHeader.Value;
            }
            foreach (var neededHeader in ServiceDefinitionFactory.GetServiceNeededHeaders())
            {
                additionalHeaders[neededHeader.Key] = neededHeader.Value;
            }
            // The post content stays alive until the response body has been read and is disposed
            // afterwards. It may be null, in which case the executor sends a GET.
            using (var postParameters = storeParameters.CreateDisposablePostParameters())
            {
                return await RequestExecutor.ExecuteJsonRequest(
                    storeUri,
                    storeParameters.GetParameters,
                    postParameters,
                    additionalHeaders);
            }
        }
    }
}
