using System;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Shows errors to the user. This library has no window toolkit, so it writes them to standard error.
    /// </summary>
    internal static class ErrorManager
    {
        /// <summary>
        /// Shows an error message and its details.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="details">The details, such as an exception's message</param>
        /// <param name="isFatal">Whether the error ends what the program was doing</param>
        public static void DisplayErrorMessage(string message, string details, bool isFatal)
        {
            // isFatal changes only the prefix; nothing here stops the program. A null details
            // still writes an empty line.
            Console.Error.WriteLine((isFatal ? "Fatal error: " : "Error: ") + message);
            Console.Error.WriteLine(details);
        }
    }
}
