using System;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Gathers analytics reports for transactions
    /// </summary>
    public interface IAnalytics : IDisposable
    {
        /// <summary>
        /// Flag to check if gathering report has started
        /// </summary>
        bool ReportGatheringStarted { get; }

        /// <summary>
        /// Starts the gathering report
        /// </summary>
        /// <param name="transactionSummary">Transaction Summary</param>
        void StartGatheringReport(TransactionSummary transactionSummary);

        /// <summary>
        /// Stops the gathering report
        /// </summary>
        /// <param name="aborted">True - if the gathering is aborted</param>
        /// <returns>True - if succeed</returns>
        bool StopGatheringReport(bool aborted = false);
    }
}
