namespace NationalInstruments.PackageManagement.Store
{
  /// <summary>
  /// Values to indicate the different kinds of HTTP requests which can be made to the Store.
  /// </summary>
  public enum StoreRequestType
  {
    /// <summary>
    /// The HTTP request should search for store categories.
    /// </summary>
    Categories,

    /// <summary>
    /// The HTTP request should search for things the store has to filter on.
    /// </summary>
    Filters,

    /// <summary>
    /// The HTTP request should search for searchable store packages.
    /// </summary>
    SearchPackage,

    /// <summary>
    /// The HTTP request should search for searchable store items.
    /// </summary>
    Items,

    /// <summary>
    /// The HTTP request should search for a specific store item.
    /// </summary>
    Item,

    /// <summary>
    /// The HTTP request should post download started analytics.
    /// </summary>
    AnalyticsDownloadStarted,

    /// <summary>
    /// The HTTP request should post download complete analytics.
    /// </summary>
    AnalyticsDownloadCompleted,
  }
}
