namespace NationalInstruments.PackageManagement.UI.Shared
{
  /// <summary>
  /// A static class holding a reference to the package manager's Product Reference string.
  /// This string is used by EXE's and DLL's as a unique identifier to find the version or language of our product. For example, a DLL might use this "PID" to find the package manager version and language so that it can display all string shown to it by the package manager in the English version as opposed to defaulting to Japanese.
  /// </summary>
  internal static class NIPkgProductReference
  {
    /// <summary>
    /// The product reference (aka PID) associated with the package manager and can be used to determine its version and language.
    /// </summary>
    public const string ProductReference = "com-ni-package_manager-25.0";
  }
}
