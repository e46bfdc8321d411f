using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Contains all the Bitnesses we currentlly support. Used for the UI customization.
    /// </summary>
    public static class SupportedSoftwareBitness
    {
        /// <summary>
        /// The supported Bitnesses but in string lists.
        /// </summary>
        public static IEnumerable<string> Strings { get; } = new string[]
        {
            "32bit",
            "64bit",
        };

        /// <summary>
        /// Only "windows_x64" and "windows_all" have entries. A "suite" lookup, valid in
        /// SupportedOs.Default, throws with the indexer and fails with TryGetValue.
        /// </summary>
        public static Dictionary<string, string[]> ArchitectureDefault { get; } = new Dictionary<string, string[]>
        {
            {"windows_x64",new []{"32bit", "64bit"} },
            {"windows_all",new []{"32bit", "64bit"} }
        };


        /// <summary>
        /// The supported Bitnesses translated from their short codes.
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } = new Dictionary<string, string>
        {
            {"0","32bit" },
            {"1","64bit" }
        };
    }
}
