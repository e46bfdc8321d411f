/*
 * Sends one store request per call through a single HttpClient, using POST when a body is given
 * and GET otherwise, and adds the caller's headers without validation. The client's own timeout is
 * switched off, so the Timeout property, applied as a cancellation token, limits each request,
 * including reading its body. A 407 answer raises ProxyAuthenticationRequired with the proxy's
 * address, and then EnsureSuccessStatusCode still throws. Dispose releases the client and, with
 * it, its handler.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Executes store requests over HTTP, through a proxy when one is given.
    /// </summary>
    public class HttpStoreRequestExecutor : IStoreRequestExecutor
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Null when no proxy server was given, so a 407 then reports a null address.
        /// </summary>
        private readonly WebProxy _proxy;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpStoreRequestExecutor"/> class.
        /// </summary>
        /// <param name="proxyServer">The proxy server, or null to connect directly.</param>
        public HttpStoreRequestExecutor(string proxyServer)
        {
            var handler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(proxyServer))
            {
                _proxy = new WebProxy(proxyServer);
                handler.Proxy = _proxy;
                handler.UseProxy = true;
            }

            // With an infinite client timeout, only the token built from Timeout ends a request,
            // so a new Timeout value applies from the next call on.
            _httpClient = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        }

        /// <inheritdoc cref="IStoreRequestExecutor.ProxyAuthenticationRequired"/>
        public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired;

        /// <inheritdoc cref="IStoreRequestExecutor.Timeout"/>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        /// <inheritdoc cref="IStoreRequestExecutor.ExecuteJsonRequest"/>
        public async Task<string> ExecuteJsonRequest(Uri requestUri, string getParameters, HttpContent postParameters, Dictionary<string, string> requestHeaders = null)
        {
            var method = postParameters != null ? HttpMethod.Post : HttpMethod.Get;
            // getParameters is appended unchanged to the uri's text, so it must carry its own
            // leading separator.
            using (var request = new HttpRequestMessage(method, requestUri + getParameters) { Content = postParameters })
            using (var timeout = new CancellationTokenSource(Timeout))
            {
                // A null header dictionary is treated as empty.
                foreach (var header in requestHeaders ?? new Dictionary<string, string>())
                {
                    // TryAddWithoutValidation returns false instead of throwing for a header it
                    // cannot add, and that result is ignored here.
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }

                using (var response = await _httpClient.SendAsync(request, timeout.Token))
                {
                    if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        // The event fires before EnsureSuccessStatusCode, so handlers run first
                        // and the caller then still gets an HttpRequestException.
                        ProxyAuthenticationRequired?.Invoke(this, new ProxyAuthenticationRequiredEventArgs(_proxy?.Address));
                    }

                    response.EnsureSuccessStatusCode();
                    // The same token covers reading the body, so Timeout limits the whole exchange
                    // and not only the wait for headers.
                    return await response.Content.ReadAsStringAsync(timeout.Token);
                }
            }
        }

        /// <inheritdoc cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
