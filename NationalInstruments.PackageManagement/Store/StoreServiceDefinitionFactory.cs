/*
 * Resolves the store's service definition by fetching a locator JSON document and picking the
 * enabled entry that matches the requested id and version, and supplies the API-key header for
 * store requests. The locator base URI comes from the constructor unless the registry value
 * "StoreApiServiceLocatorOverride" holds an absolute URI, which replaces it at construction. A
 * lookup reports progress at 0, 50 and 100 percent through the optional reporter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Get general store conduit service information.
    /// </summary>
    public class StoreServiceDefinitionFactory : IServiceDefinitionFactory
    {
        /// <summary>
        /// Used only by the constructor that takes no locator URI; a valid registry override still
        /// replaces it.
        /// </summary>
        private const string DefaultServiceLocatorUri = "https://conduit-locator.example/locator/1/en/locations";

        private Uri _serviceLocatorUri;
        private string _serviceLocatorKey;
        private string _userAgent;
        private IRegistrySource _registrySource;

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreServiceDefinitionFactory"/> class.
        /// </summary>
        public StoreServiceDefinitionFactory(string userAgent, string serviceLocatorKey, IRegistrySource registrySource = null)
            : this(userAgent, new Uri(DefaultServiceLocatorUri), serviceLocatorKey, registrySource)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreServiceDefinitionFactory"/> class.
        /// </summary>
        public StoreServiceDefinitionFactory(string userAgent, Uri serviceLocatorUri, string serviceLocatorKey, IRegistrySource registrySource = null)
        {
            _serviceLocatorUri = serviceLocatorUri;
            _serviceLocatorKey = serviceLocatorKey;
            _userAgent = userAgent;
            _registrySource = registrySource ?? new RegistrySource();

            // This runs after _registrySource is assigned because the override lookup reads it; a
            // null result keeps the URI passed in.
            var serviceLocatorOverrideUri = GetServiceLocatorOverrideUri();
            if (serviceLocatorOverrideUri != null)
            {
                _serviceLocatorUri = serviceLocatorOverrideUri;
            }
        }

        /// <summary>
        /// Gets or sets the progress reporter.
        /// </summary>
        public IProgress<GetServiceDefinitionProgress> ProgressReporter { get; set; }

        /// <summary>
        /// Gets the store service definition.
        /// </summary>
        /// <param name="serviceId">Id of the service to fetch.</param>
        /// <param name="serviceVersion">Version of the service to fetch.</param>
        /// <param name="requestExecutor">Request executor to be used if request is needed.</param>
        public async Task<ServiceDefinition> GetServiceDefinitionAsync(string serviceId, string serviceVersion, IStoreRequestExecutor requestExecutor)
        {
            ReportProgress(0, "Obtaining Service Location");

            // GetServiceNeededHeaders builds a new dictionary on each call, so adding User-Agent
            // here does not change the headers it returns to other callers.
            var additionalHeaders = GetServiceNeededHeaders();
            additionalHeaders["User-Agent"] = _userAgent;

            // The locator key is both the file name and the header value; for example a locator
            // ending in "/locations" and key "k1" gives ".../locations/k1.json".
            var serviceDefinitionUri = $"{_serviceLocatorUri}/{_serviceLocatorKey}.json";
            var responseString = await requestExecutor.ExecuteJsonRequest(new Uri(serviceDefinitionUri), string.Empty, null, additionalHeaders);
            var deserializedResponse = JsonSerializer.Deserialize<ServiceDefinitionResponse>(responseString);

            // A body that deserializes to null or has no services list is reported as an invalid
            // response, with the raw string kept for diagnosis.
            if (deserializedResponse == null || deserializedResponse.Services == null)
            {
                throw new InvalidResponseException("GetServiceDefinition", responseString, null);
            }

            ReportProgress(50, "Obtaining Service Location");

            ServiceDefinition foundService = null;
            // The first entry whose id and version match exactly and which is enabled wins; a
            // disabled entry with the right id and version is skipped.
            foreach (var service in deserializedResponse.Services)
            {
                if (service.ServiceId == serviceId &&
                    service.Version == serviceVersion &&
                    service.Enabled)
                {
                    foundService = service;
                    break;
                }
            }

            if (foundService == null)
            {
                // No usable entry is a StoreApiException naming the requested service id, distinct
                // from a malformed response.
                throw new StoreApiException(StoreApiException.StoreApiError.InvalidServiceDefinition, new[] { serviceId });
            }

            ReportProgress(100, "Obtaining Service Location");

            return foundService;
        }

        /// <summary>
        /// Gets the headers needed by this strategy that are expected by the store request executor.
        /// </summary>
        public Dictionary<string, string> GetServiceNeededHeaders()
        {
            var headers = new Dictionary<string, string>
            {
                { StoreApi.StoreServiceHeader, _serviceLocatorKey },
            };

            return headers;
        }

        private void ReportProgress(int percentage, string text)
        {
            ProgressReporter?.Report(new GetServiceDefinitionProgress
            {
                Percentage = percentage,
                Text = text,
            });
        }

        private Uri GetServiceLocatorOverrideUri()
        {
            // Empty values and strings that do not parse as absolute URIs, such as relative paths,
            // are ignored and yield null.
            var serviceLocatorRawUri = _registrySource.GetRegistryValue("StoreApiServiceLocatorOverride");
            if (!string.IsNullOrEmpty(serviceLocatorRawUri) &&
                Uri.TryCreate(serviceLocatorRawUri, UriKind.Absolute, out var serviceLocatorOverrideUri))
            {
                return serviceLocatorOverrideUri;
            }

            return null;
        }
    }
}
