/*
 * Presents one store download item as a set of installers and lets the user pick one by choosing a
 * bitness and a language from lists built out of the installers' configurations. The constructor
 * wraps each installer, then picks default selections from the operating system's bitness and the
 * current UI language. The language list depends on the selected bitness, so a bitness change
 * rebuilds it and tries to keep the previous language. SelectedInstaller is recomputed on every
 * read from the two indices, and the state property compares that installer's latest update with
 * the installed package to decide which action is offered.
 */
using NationalInstruments.PackageManagement.Models;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;
using NationalInstruments.PackageManagement.UI.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace NationalInstruments.PackageManagement.UI
{
    public class StoreItemDownloadViewModel : BaseViewModel
    {
        /// <summary>
        /// Joined with a bitness or language string to form a LocalizedStrings resource key, e.g.
        /// "Bitnesses_" + "64bit".
        /// </summary>
        private const string BitnessesPrefix = "Bitnesses_";
        private const string LanguagesPrefix = "Languages_";

        /// <summary>
        /// Both indices point into the freshly computed AvailableBitnesses and AvailableLanguages
        /// lists, not into Installers; the language index is relative to the list already filtered
        /// by the current bitness.
        /// </summary>
        private int _selectedBitnessIndex;
        private int _selectedLanguageIndex;
        private readonly IApplicationContext _applicationContext;
        private readonly StoreItemDownload _storeItemDownload;
        private readonly IComparer<string> _versionComparer;

        public StoreItemDownloadViewModel(StoreItemDownload storeItemDownload, IApplicationContext applicationContext)
        {
            _applicationContext = applicationContext;
            _storeItemDownload = storeItemDownload;
            // One comparer is shared with every installer view model, so sorting updates and
            // comparing against the installed version follow the same rules.
            _versionComparer = _applicationContext.PackageManagerModel.CreatePackageVersionComparer(false);

            // A null installer list becomes an empty array, so the later LINQ queries run over
            // zero installers.
            IReadOnlyCollection<StoreItemInstallerViewModel> installers = _storeItemDownload.Installers?.ConvertAll(installer => new StoreItemInstallerViewModel(installer, _versionComparer));
            Installers = installers ?? new StoreItemInstallerViewModel[0];

            // Bitness goes first because AvailableLanguages is filtered by the selected bitness.
            SetDefaultBitness();
            SetDefaultLanguage();
        }

        /// <summary>
        /// Selects the localized name of the OS bitness when it appears in the list. Entries are
        /// joined strings, so an installer offering both bitnesses yields a combined entry that
        /// this single name won't match. IndexOf gives -1 then, and Math.Max turns it into 0, the
        /// first entry. With no bitnesses the index stays as it was.
        /// </summary>
        private void SetDefaultBitness()
        {
            if (!AvailableBitnesses.Any())
                return;

            var rmBitnessResourceString = BitnessesPrefix + (Environment.Is64BitOperatingSystem ? "64bit" : "32bit");
            var defaultBitness = LocalizedStrings.ResourceManager.GetString(rmBitnessResourceString);
            var defaultBitnessIndex = AvailableBitnesses.IndexOf(defaultBitness);
            SelectedBitnessIndex = Math.Max(0, defaultBitnessIndex);
        }

        /// <summary>
        /// Tries the current UI language first, e.g. "de" gives the key "Languages_de", then
        /// English, then index 0. The list holds no null or empty strings, so a missing resource
        /// (null) also yields -1 and moves on to the next fallback.
        /// </summary>
        private void SetDefaultLanguage()
        {
            if (!AvailableLanguages.Any())
                return;

            var currentUILanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            var rmLanguageResourceString = LanguagesPrefix + currentUILanguage;
            var defaultLanguage = LocalizedStrings.ResourceManager.GetString(rmLanguageResourceString);
            var defaultLanguageIndex = AvailableLanguages.IndexOf(defaultLanguage);

            if (defaultLanguageIndex < 0)
                defaultLanguageIndex = AvailableLanguages.IndexOf(LocalizedStrings.Languages_en);

            SelectedLanguageIndex = Math.Max(0, defaultLanguageIndex);
        }

        public string DownloadItemVersion => _storeItemDownload.DownloadItemVersion;
        public DateTime LastUpdated => _storeItemDownload.LastUpdated;
        public string SupportInfoLink => _storeItemDownload.SupportInfoLink;
        public string ReadMeLink => _storeItemDownload.ReadMeLink;
        public bool IsVisible => _storeItemDownload.IsVisible;
        public string ProductVersionedId => _storeItemDownload.ProductVersionedId;
        public IReadOnlyCollection<StoreItemInstallerViewModel> Installers { get; }

        public StoreItemDownloadState StoreItemDownloadPackageState
        {
            get
            {
                // A missing installer (no installers at all) or an installer without updates is
                // reported as incomplete store data before any other check.
                if (SelectedInstaller?.LatestUpdate == null)
                {
                    return StoreItemDownloadState.UnactionableIncompleteStoreData;
                }
                if (!_applicationContext.PackageManagerModel.IsCompatiblePackageArchitecture(SelectedInstaller.LatestUpdate.Architecture))
                {
                    return StoreItemDownloadState.UnactionableArchitectureIncompatible;
                }

                return GetDownloadStateComparedToInstalledPackage(SelectedInstaller.LatestUpdate);
            }
        }

        public StoreItemInstallerViewModel SelectedInstaller
        {
            get
            {
                // The first installer matching both selections wins. If none matches, for example
                // after an out-of-range index, the last installer is used. The result is null only
                // when Installers is empty.
                return Installers.FirstOrDefault(installer => InstallerSupportsSelectedBitness(installer) && InstallerSupportsSelectedLanguage(installer)) ??
                    Installers.LastOrDefault();
            }
            // Turns an installer back into the two indices. Bitness is set first because its
            // setter rebuilds the language list, and the language index must be looked up in that
            // rebuilt list.
            internal set
            {
                var selectedInstaller = value;
                if (!Installers.Contains(selectedInstaller))
                {
                    throw new NotSupportedException("You cannot set the selected installer to an installer that does not already belong to this download item");
                }

                if (AvailableBitnesses.Any())
                {
                    var selectedBitness = JoinedBitnessStringFromInstallerConfiguration(selectedInstaller.Configuration);
                    SelectedBitnessIndex = AvailableBitnesses.IndexOf(selectedBitness);
                }

                if (AvailableLanguages.Any())
                {
                    var selectedLanguage = JoinedLanguageStringFromInstallerConfiguration(selectedInstaller.Configuration);
                    SelectedLanguageIndex = AvailableLanguages.IndexOf(selectedLanguage);
                }
                OnPropertyChanged(nameof(SelectedInstaller));
            }
        }

        public List<string> AvailableBitnesses 
        {
            get
            {
                // Builds a new list on each read. It holds distinct non-empty joined strings in
                // installer order, so installers without a configuration or bitness add nothing.
                return Installers
                    .Select(installer => JoinedBitnessStringFromInstallerConfiguration(installer.Configuration))
                    .Where(bitness => !string.IsNullOrEmpty(bitness))
                    .Distinct().ToList();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInUnexpectedLocations", 
            Justification = "Bubbles up the exception to wpf where a convertor handles it")]
        public int SelectedBitnessIndex
        {
            get
            {
                return _selectedBitnessIndex;
            }
            set
            {
                // The previous language text is read before the index changes, because afterwards
                // AvailableLanguages reflects the new bitness. Example: languages were ["English",
                // "German"] with index 1; the new bitness offers only ["German"], so index 0 is
                // chosen. If German were gone, SetDefaultLanguage would pick the default instead.
                var prevLanguage = AvailableLanguages.ElementAtOrDefault(SelectedLanguageIndex);
                _selectedBitnessIndex = value;
                OnPropertyChanged(nameof(AvailableLanguages));
                OnPropertyChanged(nameof(SelectedBitnessIndex));

                var newLanguageIndex = AvailableLanguages.IndexOf(prevLanguage);
                if (newLanguageIndex >= 0)
                    SelectedLanguageIndex = newLanguageIndex;
                else
                    SetDefaultLanguage();

                OnPropertyChanged(nameof(SelectedInstaller));
            }
        }

        public List<string> AvailableLanguages
        {
            get
            {
                // Only installers matching the current bitness contribute, so the languages
                // offered always pair with the chosen bitness.
                return Installers
                    .Where(InstallerSupportsSelectedBitness)
                    .Select(installer => JoinedLanguageStringFromInstallerConfiguration(installer.Configuration))
                    .Where(language => !string.IsNullOrEmpty(language))
                    .Distinct().ToList();
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInUnexpectedLocations", 
            Justification = "Bubbles up the exception to wpf where a convertor handles it")]
        public int SelectedLanguageIndex
        {
            get
            {
                return _selectedLanguageIndex;
            }
            set
            {
                // No range check: an out-of-range index makes ElementAtOrDefault return null, no
                // installer matches, and SelectedInstaller falls back to the last installer.
                _selectedLanguageIndex = value;
                OnPropertyChanged(nameof(SelectedLanguageIndex));
                OnPropertyChanged(nameof(SelectedInstaller));
            }
        }

        private bool InstallerSupportsSelectedBitness(StoreItemInstallerViewModel installer)
        {
            // An empty list means no installer declares a bitness, so the filter lets every
            // installer through. Otherwise an installer without bitnesses has "" and never
            // matches.
            if (!AvailableBitnesses.Any())
            {
                return true;
            }

            var selectedBitness = AvailableBitnesses.ElementAtOrDefault(SelectedBitnessIndex);
            var installerBitness = JoinedBitnessStringFromInstallerConfiguration(installer.Configuration);
            return installerBitness.Equals(selectedBitness);
        }

        private bool InstallerSupportsSelectedLanguage(StoreItemInstallerViewModel installer)
        {
            if (!AvailableLanguages.Any())
            {
                return true;
            }

            var selectedLanguage = AvailableLanguages.ElementAtOrDefault(SelectedLanguageIndex);
            var installerLanguage = JoinedLanguageStringFromInstallerConfiguration(installer.Configuration);
            return installerLanguage.Equals(selectedLanguage);
        }

        /// <summary>
        /// Produces one localized string per installer. It serves both as display text and as the
        /// identity used by Distinct, IndexOf and Equals. An "All" value expands to every supported
        /// language except "All" itself. Otherwise each non-empty Id is mapped through
        /// CodesToStrings. Sorting with the current culture makes installers that list the same
        /// languages in a different order collapse into one entry.
        /// </summary>
        private static string JoinedLanguageStringFromInstallerConfiguration(StoreItemInstallerConfigurationViewModel installerConfiguration)
        {
            if (installerConfiguration == null)
                return string.Empty;

            IEnumerable<string> languageIds;
            if(installerConfiguration.Languages.Any(storeIdValue => storeIdValue.Value == "All"))
            {
                languageIds = SupportedSoftwareLanguages.Strings.Except(new[]{"All"});
            }
            else
            {
                languageIds = installerConfiguration.Languages
                    .Select(languageIdValue => languageIdValue.Id)
                    .Where(languageId => !string.IsNullOrEmpty(languageId))
                    .Select(languageCode => SupportedSoftwareLanguages.CodesToStrings[languageCode]);
            }
            
            var resources = LocalizedStrings.ResourceManager;
            var localizedLanguageStrings = languageIds.Select(languageString => resources.GetString(LanguagesPrefix + languageString));
            return string.Join(LocalizedStrings.Language_List_Separator, localizedLanguageStrings.OrderBy(languageString => languageString, StringComparer.CurrentCulture));
        }

        private static string JoinedBitnessStringFromInstallerConfiguration(StoreItemInstallerConfigurationViewModel installerConfiguration)
        {
            if (installerConfiguration == null)
                return string.Empty;                

            // Unlike languages, bitnesses are not sorted, so the same bitnesses listed in a
            // different order give two distinct entries.
            var resources = LocalizedStrings.ResourceManager;
            var localizedBitnessStrings = installerConfiguration.Bitnesses.Select(storeIdValue => storeIdValue.Id)
                                                                          .Where(bitness => !string.IsNullOrEmpty(bitness))
                                                                          .Select(bitnessCode => SupportedSoftwareBitness.CodesToStrings[bitnessCode])
                                                                          .Select(bitnessString => resources.GetString(BitnessesPrefix + bitnessString));

            return string.Join(LocalizedStrings.Bitness_List_Separator, localizedBitnessStrings);
        }

        private StoreItemDownloadState GetDownloadStateComparedToInstalledPackage(StoreItemUpdateViewModel selectedUpdate)
        {
            // Not installed gives Installable. A store version that is newer, equal or older than
            // the installed one gives Upgradable, Removable or
            // UnactionableOlderThanInstalledVersion.
            var installedPackage = _applicationContext.PackageManagerModel.GetInstalledPackageMetadata(selectedUpdate.PackageName);
            StoreItemDownloadState downloadState;
            if (installedPackage == null)
            {
                downloadState = StoreItemDownloadState.Installable;
            }
            else
            {
                var compareResult = CompareVersions(selectedUpdate, installedPackage);
                if (compareResult > 0)
                {
                    downloadState = StoreItemDownloadState.Upgradable;
                }
                else if (compareResult == 0)
                {
                    downloadState = StoreItemDownloadState.Removable;
                }
                else
                {
                    downloadState = StoreItemDownloadState.UnactionableOlderThanInstalledVersion;
                }
            }

            return downloadState;
        }

        private int CompareVersions(StoreItemUpdateViewModel selectedUpdate, PackageMetadataViewModel installedPackage)
        {
            // PackageVersion is preferred and UpdateVersion is used only when it is null or empty.
            // A positive result means the store version is newer than the installed one.
            var versionToCompare = string.IsNullOrEmpty(selectedUpdate.PackageVersion) ? selectedUpdate.UpdateVersion : selectedUpdate.PackageVersion;
            return _versionComparer.Compare(versionToCompare, installedPackage.Version);
        }
    }
}
