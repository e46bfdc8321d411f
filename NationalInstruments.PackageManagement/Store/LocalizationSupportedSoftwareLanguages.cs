/*
 * Static tables of language codes for localized store content; the values are lowercase, and one
 * key, "zh-CN", is mixed case.
 */
using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    public static class LocalizationSupportedSoftwareLanguages
    {
        public static IEnumerable<string> Strings { get; } = new string[]
        {
            "en",
            "fr",
            "de",
            "ja",
            "ko",
            "zh-cn"
        };

        /// <summary>
        /// Fallback list; it holds only "en".
        /// </summary>
        public static IEnumerable<string> Default { get; } = new string[]
        {
            "en"
        };

        /// <summary>
        /// The default comparer is case-sensitive, so looking up "zh-cn" as a key misses; only
        /// "zh-CN" maps to "zh-cn".
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } = new Dictionary<string, string>
        {
            {"en","en"},
            {"fr","fr"},
            {"de","de"},
            {"ja","ja"},
            {"ko","ko"},
            {"zh-CN","zh-cn"}
        };
    }
}
