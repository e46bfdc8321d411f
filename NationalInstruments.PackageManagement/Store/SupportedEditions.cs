/*
 * Static lookup tables for product editions. Strings lists 18 edition names, and CodesToStrings
 * maps numeric code strings to exactly those 18 names. Codes skip some numbers, such as "1", "5"
 * and "22", and lookups for those miss. Default picks one edition from the same set.
 */
using System.Collections.Generic;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// Contains all the editions we currentlly support. Used for the UI customization.
    /// </summary>
    public static class SupportedEditions
    {
        /// <summary>
        /// The supported editions but in string lists.
        /// </summary>
        public static IEnumerable<string> Strings { get; } = new string[]
        {
            "base",
            "enterprise",
            "full",
            "professional",
            "media",
            "education",
            "home",
            "runtime",
            "student",
            "standard",
            "advanced",
            "runtime_with_configuration_support",
            "operator",
            "pc",
            "community",
            "debug_and_deployment",
            "deployment",
            "lite",
        };

        /// <summary>
        /// Holds only "full", which CodesToStrings reaches from key "4".
        /// </summary>
        public static IEnumerable<string> Default { get; } = new string[]
        {
            "full",
        };

        /// <summary>
        /// The supported editions translated from their enumeration codes.
        /// </summary>
        public static IReadOnlyDictionary<string, string> CodesToStrings { get; } = new Dictionary<string, string>
        {
            {"2","base"},
            {"3","enterprise"},
            {"4","full"},
            {"6","professional"},
            {"10","media"},
            {"11","education"},
            {"12","home"},
            {"13","runtime"},
            {"14","student"},
            {"15","standard"},
            {"16","advanced"},
            {"17","runtime_with_configuration_support"},
            {"19","operator"},
            {"20","pc"},
            {"21","community"},
            {"23","debug_and_deployment"},
            {"24","deployment"},
            {"25","lite"}
        };
    }
}
