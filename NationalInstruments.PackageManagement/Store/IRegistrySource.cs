namespace NationalInstruments.PackageManagement.Store
{
  /// <summary>
  /// Provides an interface for custom registry readers.
  /// </summary>
  public interface IRegistrySource
  {
    /// <summary>
    /// Gets a value from a given Registry key.
    /// </summary>
    /// <param name="valueName">The name of the value stored with a given key.</param>
    /// <param name="defaultValue">The default value of the registry to be used.</param>
    /// <returns>The string of the value.</returns>
    string GetRegistryValue(string valueName, string defaultValue = null);
  }
}
