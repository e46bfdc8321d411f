using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Contains all the languages we currentlly support. Used for the UI customization.
    /// </summary>
    public static class SupportedSoftwareLanguages
    {
        /// <summary>
        /// The supported languages but in string lists.
        /// </summary>

        public static IEnumerable<string> Strings { get; } = new string[]
        {
            "zh",
            "en",
            "fr",
            "de",
            "ja",
            "ko",
        };

        /// <summary>
        /// Default lists the same languages as Strings, so every language starts selected. They are
        /// separate arrays, so editing one does not change the other.
        /// </summary>
        public static IEnumerable<string> Default { get; } = new string[]
        {
            "zh",
            "en",
            "fr",
            "de",
            "ja",
            "ko",
        };

        /// <summary>
        /// Holds per-kind language lists; only "partner_product" has one, limited to "en".
        /// </summary>
        public static Dictionary<string, string[]> AlternateDefault { get; } = new Dictionary<string, string[]>
        {
            {"partner_product", new [] {"en"}},
        };

        /// <summary>
        /// The supported languages translated from their short codes.
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } = new Dictionary<string, string>
        {
            {"1", "zh"},
            {"2","en"},
            {"3","fr"},
            {"4","de"},
            {"5","ja"},
            {"6","ko"},
        };
    }
}
