using System;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Event data for a proxy that requires authentication.
    /// </summary>
    public class ProxyAuthenticationRequiredEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProxyAuthenticationRequiredEventArgs"/> class.
        /// </summary>
        /// <param name="proxyAddress">The address of the proxy.</param>
        public ProxyAuthenticationRequiredEventArgs(Uri proxyAddress)
        {
            // May be null, for example when HttpStoreRequestExecutor was built with a null or
            // empty proxy server.
            ProxyAddress = proxyAddress;
        }

        /// <summary>
        /// Gets the address of the proxy.
        /// </summary>
        public Uri ProxyAddress { get; }
    }
}
