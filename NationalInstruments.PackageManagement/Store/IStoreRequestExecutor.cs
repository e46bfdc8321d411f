namespace NationalInstruments.PackageManagement.Store
{
  using System;
  using System.Collections.Generic;
  using System.Net.Http;
  using System.Threading.Tasks;

  /// <summary>
  /// An interface to allow classes to execute different service requests.
  /// </summary>
  public interface IStoreRequestExecutor : IDisposable
  {
    /// <summary>
    /// Occurs when the request executing Type decides to use a proxy.
    /// </summary>
    event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired;

    /// <summary>
    /// Gets or sets the amount of time the executor should wait for a response before giving up.
    /// </summary>
    TimeSpan Timeout { get; set; }

    /// <summary>
    /// Executes a request as a Json object and returns a string containing the result.
    /// </summary>
    /// <param name="requestUri">The URI the request should use.</param>
    /// <param name="getParameters">Any parameters for the HTTP Request.</param>
    /// <param name="postParameters">The content of the HTTP Request if necessary.</param>
    /// <param name="requestHeaders">Any additional headers to add to the HTTP Request.</param>
    /// <returns>An awaitable Task object.</returns>
    Task<string> ExecuteJsonRequest(Uri requestUri, string getParameters, HttpContent postParameters, Dictionary<string, string> requestHeaders = null);
  }
}
