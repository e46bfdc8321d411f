namespace NationalInstruments.PackageManagement.Store
{
  using System.Collections.Generic;
  using System.Threading.Tasks;

  using NationalInstruments.PackageManagement.Store.Models;

  /// <summary>
  /// Encapsulates connecting to the services to get a service definition.
  /// </summary>
  public interface IServiceDefinitionFactory
  {
    /// <summary>
    /// Gets a service definition from a service id and a service version.
    /// </summary>
    /// <param name="serviceId">The Id of the service.</param>
    /// <param name="serviceVersion">The version of the service.</param>
    /// <param name="requestExecutor">An object to execute requests.</param>
    /// <returns>An awaitable ServiceDefinition object.</returns>
    Task<ServiceDefinition> GetServiceDefinitionAsync(string serviceId, string serviceVersion, IStoreRequestExecutor requestExecutor);

    /// <summary>
    /// Gets the request headers that a service might need in a request.
    /// </summary>
    Dictionary<string, string> GetServiceNeededHeaders();
  }
}
