namespace NationalInstruments.PackageManagement.Ceip
{
    /// <summary>
    /// Wrapper around the CEIP API provided by BDS.
    /// </summary>
    public interface ICeipAdapter
    {
        /// <summary>
        /// Determines if there is CEIP installed.
        /// </summary>
        /// <returns></returns>
        bool IsInstalled();

        /// <summary>
        /// Start logging to be uploaded to CEIP.
        /// </summary>
        void StartLogging();

        /// <summary>
        /// Stop logging to be uploaded to CEIP.
        /// </summary>
        void StopLogging();

        /// <summary>
        /// Log message to be uploaded to CEIP.
        /// </summary>
        /// <param name="ceipEvent">The CEIP event type to be uploaded.</param>
        /// <param name="value">The detailed message (e.g exception message)</param>
        void LogMessage(CeipEvent ceipEvent, string value);
    }
}
