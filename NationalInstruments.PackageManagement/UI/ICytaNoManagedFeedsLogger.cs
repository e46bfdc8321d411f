using System;
using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Interface for the submission of cytaNo managed feeds information
    /// </summary>
    public interface ICytaNoManagedFeedsLogger : IDisposable
    {
        /// <summary>
        /// Starts logging
        /// </summary>
        /// <param name="feedConfigurations">feedConfigurations</param>
        void BeginLogging(List<FeedConfigurationViewModel> feedConfigurations);

        /// <summary>
        /// The flag to show if the logging has started
        /// </summary>
        bool HasLoggingStarted { get; }
    }
}
