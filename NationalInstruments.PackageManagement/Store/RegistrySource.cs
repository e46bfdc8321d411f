using System;
using Microsoft.Win32;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Reads values from the package manager's key of the Windows registry.
    /// </summary>
    public class RegistrySource : IRegistrySource
    {
        private const string PackageManagerKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\National Instruments\NI Package Manager";

        /// <inheritdoc cref="IRegistrySource.GetRegistryValue(string, string)"/>
        public string GetRegistryValue(string valueName, string defaultValue = null)
        {
            // Off Windows the registry is never read, so the default is returned.
            if (!OperatingSystem.IsWindows())
            {
                return defaultValue;
            }

            // A missing key or value, or a non-string value such as a DWORD, falls back to
            // defaultValue.
            return Registry.GetValue(PackageManagerKey, valueName, defaultValue) as string ?? defaultValue;
        }
    }
}
