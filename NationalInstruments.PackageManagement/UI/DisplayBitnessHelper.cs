/*
 * Turns a list of store bitness ids into one localized display string. Empty ids are dropped, each
 * remaining code is mapped to its bitness name through SupportedSoftwareBitness.CodesToStrings,
 * and that name is looked up as the resource "Bitnesses_" plus the name. The results are joined
 * with the localized list separator.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;
using NationalInstruments.PackageManagement.UI.Properties;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Builds the display text of a list of bitnesses.
    /// </summary>
    public static class DisplayBitnessHelper
    {
        public static string FromStoreIdValues(List<StoreIdValue> bitnesses)
        {
            // A null list is treated as empty. ResourceManager.GetString returns null for a
            // missing resource, and string.Join writes a null entry as nothing.
            var localizedBitnessStrings = (bitnesses ?? new List<StoreIdValue>()).Select(storeIdValue => storeIdValue.Id)
                                                                                 .Where(bitness => !string.IsNullOrEmpty(bitness))
                                                                                 .Select(bitnessCode => SupportedSoftwareBitness.CodesToStrings[bitnessCode])
                                                                                 .Select(bitnessString => LocalizedStrings.ResourceManager.GetString("Bitnesses_" + bitnessString));

            // No usable ids give an empty string.
            return string.Join(LocalizedStrings.Bitness_List_Separator, localizedBitnessStrings);
        }
    }
}
