namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Holds additional options for the store api.
    /// </summary>
    public class StoreApiOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StoreApiOptions"/> class.
        /// </summary>
        /// <param name="requestExecutor">The request executor.</param>
        /// <param name="proxyServer">The proxy server.</param>
        /// <param name="registrySource">Provides access to the needed registry information.</param>
        public StoreApiOptions(
            IStoreRequestExecutor requestExecutor = null,
            string proxyServer = null,
            IRegistrySource registrySource = null)
        {
            // proxyServer only reaches the default executor built here; when a requestExecutor is
            // supplied, proxyServer is ignored.
            RequestExecutor = requestExecutor ?? new HttpStoreRequestExecutor(proxyServer);
            // Defaults to RegistrySource when none is supplied, so RegistrySource is never null.
            RegistrySource = registrySource ?? new RegistrySource();
        }

        /// <summary>
        /// The request executor used to make http calls.
        /// </summary>
        public IStoreRequestExecutor RequestExecutor { get; }

        /// <summary>
        /// Provides access to the needed registry information.
        /// </summary>
        public IRegistrySource RegistrySource { get; }
    }
}
