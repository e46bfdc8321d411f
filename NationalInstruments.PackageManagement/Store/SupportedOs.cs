/*
 * Static lookup tables for operating systems. Strings lists 14 OS names, and CodesToStrings maps
 * each of those names from one key. The keys mix numeric strings, display names and short names,
 * and matching is case-sensitive: "Win81_32" and "win81_64" must match exactly. Default groups a
 * subset of the names under grouping keys.
 */
using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Contains all the operating systems we currentlly support. Used for the UI customization.
    /// </summary>
    public static class SupportedOs
    {
        /// <summary>
        /// The supported operating systems but in string lists.
        /// </summary>
        public static IEnumerable<string> Strings { get; } = new string[]
        {
            "windows_11",
            "windows_server_2022",
            "windows_10_64bit",
            "windows_10_iot_enterprise_2019_64bit",
            "windows_server_2019_64bit",
            "windows_7_sp1_32bit",
            "windows_7_sp1_64bit",
            "windows_81_32bit",
            "windows_81_64bit",
            "windows_10_32bit",
            "windows_embedded_standard_7_sp1",
            "windows_server_2008_r2_sp1_64bit",
            "windows_server_2012_r2_64bit",
            "windows_server_2016_64bit"
        };

        /// <summary>
        /// The "windows_x64", "windows_all" and "suite" keys all map to the same four names from
        /// Strings. The dictionary and its arrays are mutable and shared through this static
        /// property, so any change made by one caller is seen by every other caller.
        /// </summary>
        public static Dictionary<string, string[]> Default { get; } = new Dictionary<string, string[]>
        {
            {"windows_x64", new []{"windows_11",
                                   "windows_server_2022",
                                   "windows_10_64bit",
                                   "windows_server_2019_64bit"} },
            {"windows_all", new []{"windows_11",
                                   "windows_server_2022",
                                   "windows_10_64bit",
                                   "windows_server_2019_64bit" } },
            {"suite", new []{"windows_11",
                             "windows_server_2022",
                             "windows_10_64bit",
                             "windows_server_2019_64bit" } }
        };

        /// <summary>
        /// The supported operating systems translated from their name.
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } = new Dictionary<string, string>
        {
            { "Windows 11", "windows_11"},
            { "Windows Server 2022 64-bit", "windows_server_2022"},
            { "23075", "windows_10_64bit" },
            { "24304", "windows_10_iot_enterprise_2019_64bit" },
            { "29128", "windows_server_2019_64bit" },
            { "22681", "windows_7_sp1_32bit" },
            { "22682", "windows_7_sp1_64bit" },
            { "Win81_32", "windows_81_32bit" },
            { "win81_64", "windows_81_64bit" },
            { "23074", "windows_10_32bit" },
            { "23076", "windows_embedded_standard_7_sp1" },
            { "23078", "windows_server_2008_r2_sp1_64bit" },
            { "19893", "windows_server_2012_r2_64bit" },
            { "25648", "windows_server_2016_64bit" }
        };
    }
}
