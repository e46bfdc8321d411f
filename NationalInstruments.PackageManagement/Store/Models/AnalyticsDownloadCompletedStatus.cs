namespace NationalInstruments.PackageManagement.Store.Models
{
  /// <summary>
  /// Indicates how the download of a package has ended.
  /// </summary>
  public enum AnalyticsDownloadCompletedStatus
  {
    /// <summary>
    /// Indicates the package successfully download.
    /// </summary>
    Succeeded,

    /// <summary>
    /// Indicates the package failed to download.
    /// </summary>
    Failed,

    /// <summary>
    /// Indicates the user aborted the download.
    /// </summary>
    Aborted,
  }
}
