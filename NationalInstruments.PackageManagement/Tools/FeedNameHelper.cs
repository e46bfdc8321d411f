using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;

namespace NationalInstruments.PackageManagement.Tools {

    /// <summary>
    /// Class FeedNameHelper
    /// </summary>
    internal static class FeedNameHelper {
        /// <summary>
        /// Create a feed name based on a feed uri
        /// </summary>
        /// <param name="feedUri">a feed uri</param>
        /// <returns>a valid feed name</returns>
        public static string CreateValidFeedNameFromFeedUri(string feedUri) {
            // Only the text after the last path or URI separator is used; a URI ending in a slash
            // yields an empty name, which then gets the prefix.
            return CreateValidFeedConfigurationName(Path.GetFileName(feedUri));
        }

        /// <summary>
        /// Create a feed name based on a name and a type
        /// </summary>
        /// <param name="name">name </param>
        /// <param name="type">type</param>
        /// <returns>a valid feed name</returns>
        public static string CreateValidFeedNameFromNameAndType(string name, string type) {
            // Only the type is lowercased; the name keeps its case.
            return CreateValidFeedConfigurationName(String.Format("{0}_{1}", name, type.ToLowerInvariant()));
        }

        /// <summary>
        /// Create a feed name based on a name, version and a type
        /// </summary>
        /// <param name="name">name / software interface name</param>
        /// <param name="version">software interface version</param>
        /// <param name="type">type</param>
        /// <returns>a valid feed name</returns>
        public static string CreateValidFeedNameFromNameVersionAndType(string name, string version, string type) {
            return CreateValidFeedConfigurationName(String.Format("{0}_{1}_{2}", name, version, type.ToLowerInvariant()));
        }

        /// <summary>
        /// Create a feed name based on a string and a counter
        /// </summary>
        /// <param name="baseString">base string</param>
        /// <param name="counter">counter</param>
        /// <returns>a valid feed name</returns>
        public static string CreateValidFeedNameFromStringAndCounter(string baseString, int counter) {
            // The base is sanitized before the suffix is appended, so "My Feed" with counter 2
            // gives "My Feed-feed-2".
            return string.Format(CultureInfo.InvariantCulture, "{0}-feed-{1}", CreateValidFeedConfigurationName(baseString), counter);
        }

        /// <summary>
        /// Create a feed name based on a string
        /// </summary>
        /// <param name="baseString">a string containing information for a name</param>
        /// <returns>a valid feed name</returns>
        public static string CreateValidFeedNameFromString(string baseString) {
            return CreateValidFeedNameFromStringAndCounter(baseString, 0);
        }

        /// <summary>
        /// Provides a feed name that is acceptable for opkg
        /// </summary>
        /// <param name="originalFeedName">The name of the feed to check if it must be modified</param>
        /// <returns>The new feed name that IS acceptible for opkg</returns>
        public static string CreateValidFeedConfigurationName(string originalFeedName) {
            string retVal = originalFeedName;
            string charactersLeftIn = "[^A-Za-z0-9 _-]+";
            string charactersToChangeStringTo = "-";
            // The check runs on the raw input before any replacement, so a name starting with a
            // digit, underscore or hyphen gets the prefix, e.g. "3d" becomes "feed-3d". A null
            // name throws here.
            if (!Regex.IsMatch(retVal, "^[A-Za-z]")) {
                retVal = "feed-" + retVal;
            }
            // Each run of characters outside letters, digits, space, underscore and hyphen becomes
            // a single hyphen, so "v1.0 (beta)" gives "v1-0 -beta-".
            return Regex.Replace(retVal, charactersLeftIn, charactersToChangeStringTo);
        }
    }
}
