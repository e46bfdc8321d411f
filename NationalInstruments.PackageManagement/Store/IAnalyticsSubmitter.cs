using NationalInstruments.PackageManagement.Store.Models;
using System.Threading.Tasks;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Interface for the submission of analytics information
    /// </summary>
    public interface IAnalyticsSubmitter
    {
        /// <summary>
        /// Submits the download started information
        /// </summary>
        /// <param name="analyticsDownloadStarted">Analytics Download Started</param>
        /// <returns>Task</returns>
        Task SubmitDownloadStarted(AnalyticsDownloadStarted analyticsDownloadStarted);

        /// <summary>
        /// Submits the download completed information
        /// </summary>
        /// <param name="analyticsDownloadCompleted">Analytics Download Completed</param>
        /// <returns>Task</returns>
        Task SubmitDownloadCompleted(AnalyticsDownloadCompleted analyticsDownloadCompleted);
    }
}
