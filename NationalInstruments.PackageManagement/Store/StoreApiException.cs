using System;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// An error of the store api.
    /// </summary>
    public class StoreApiException : Exception
    {
        /// <summary>
        /// The kinds of store api errors.
        /// </summary>
        public enum StoreApiError
        {
            /// <summary>
            /// The request type has no store uri.
            /// </summary>
            InvalidRequestType,

            /// <summary>
            /// The store has no such item.
            /// </summary>
            StoreItemNotFound,

            /// <summary>
            /// The service locator lists no such service.
            /// </summary>
            InvalidServiceDefinition,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreApiException"/> class.
        /// </summary>
        /// <param name="error">The kind of error.</param>
        /// <param name="args">The arguments of the error.</param>
        /// <param name="innerException">The exception that caused it.</param>
        public StoreApiException(StoreApiError error, string[] args, Exception innerException = null)
            : base($"{error}: {string.Join(", ", args ?? new string[0])}", innerException)
        {
            // The base message reads "<error>: <args joined by comma and space>", for example
            // "StoreItemNotFound: 12, abc". Null args leave nothing after the colon. Error keeps
            // the kind so callers can branch on it without parsing the message.
            Error = error;
        }

        /// <summary>
        /// Gets the kind of error.
        /// </summary>
        public StoreApiError Error { get; }
    }
}
