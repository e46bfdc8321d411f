using System;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// A store response that could not be read.
    /// </summary>
    public class InvalidResponseException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidResponseException"/> class.
        /// </summary>
        /// <param name="requestName">The name of the request.</param>
        /// <param name="response">The response that could not be read.</param>
        /// <param name="innerException">The exception that caused it.</param>
        public InvalidResponseException(string requestName, string response, Exception innerException)
            : base($"Invalid response to {requestName}.", innerException)
        {
            // The raw body is kept so the text that failed to parse can be inspected. It may be
            // null or empty.
            Response = response;
        }

        /// <summary>
        /// Gets the response that could not be read.
        /// </summary>
        public string Response { get; }
    }
}
