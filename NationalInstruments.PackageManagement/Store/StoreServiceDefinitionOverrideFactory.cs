using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// A service definition factory meant to be used with MAX when the user changes the store api key through the installer.
    /// </summary>
    public class StoreServiceDefinitionOverrideFactory : IServiceDefinitionFactory
    {
        private string _overrideStoreBaseUri;
        private string _storeApiKey;
        private string _userAgent;

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreServiceDefinitionOverrideFactory"/> class.
        /// </summary>
        /// <param name="overrideStoreBaseUri">The store base uri to override.</param>
        /// <param name="userAgent">The user agent to provide.</param>
        /// <param name="storeApiKey">The new store api key to use.</param>
        public StoreServiceDefinitionOverrideFactory(string overrideStoreBaseUri, string userAgent, string storeApiKey)
        {
            // Values are stored as given, without validation.
            _overrideStoreBaseUri = overrideStoreBaseUri;
            _storeApiKey = storeApiKey;
            _userAgent = userAgent;
        }

        /// <summary>
        /// Gets the store service definition.
        /// </summary>
        /// <param name="serviceId">Id of the service to fetch.</param>
        /// <param name="serviceVersion">Version of the service to fetch.</param>
        /// <param name="requestExecutor">Request executor to be used if request is needed.</param>
        public async Task<ServiceDefinition> GetServiceDefinitionAsync(string serviceId, string serviceVersion, IStoreRequestExecutor requestExecutor)
        {
            // No request is made and requestExecutor is not used. The definition is built locally,
            // with Base and BaseInternal both set to the override uri.
            return await Task.Run(() => new ServiceDefinition
            {
                Name = "Store Api Service",
                ServiceId = serviceId,
                Base = _overrideStoreBaseUri,
                BaseInternal = _overrideStoreBaseUri,
                Enabled = true,
                Version = serviceVersion,
            });
        }

        /// <summary>
        /// Gets the headers needed by this strategy that are expected by the store request executor.
        /// </summary>
        public Dictionary<string, string> GetServiceNeededHeaders()
        {
            // The supplied store api key is sent as the store service header value, where the
            // locator-based factory sends its locator key.
            var headers = new Dictionary<string, string>
            {
                { StoreApi.StoreServiceHeader, _storeApiKey },
            };

            return headers;
        }
    }
}
