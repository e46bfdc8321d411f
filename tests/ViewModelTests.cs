/*
 * Tests the store view models against a fixed catalog read from catalog.json and a fake
 * package-manager context. Each test looks up one download of an item by id and version label,
 * builds a StoreItemDownloadViewModel or StoreItemInstallerViewModel over it, and checks the
 * result. The checks cover the installer chosen by bitness and UI language, the languages offered,
 * or the package state derived from installed versions and architecture. Tests that need other
 * conditions change the context or the culture before constructing the view model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NationalInstruments.PackageManagement.Models;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;
using NationalInstruments.PackageManagement.UI;
using StoreApiMock;
using Xunit;

namespace NationalInstruments.PackageManagement.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// The catalog is loaded once from the test output directory and only read, so all tests
        /// share it. A missing or malformed file fails every test in the class.
        /// </summary>
        private static readonly StoreCatalog Catalog =
            JsonSerializer.Deserialize<StoreCatalog>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalog.json")));

        /// <summary>
        /// xUnit creates a new class instance per test, so each test starts with nothing installed
        /// and the windows_x64 architecture.
        /// </summary>
        private readonly Context _context = new Context();

        public ViewModelTests()
        {
            // This is the default culture for tests that do not set their own.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        }

        /// <summary>
        /// The package manager's part: what is installed, how versions compare, and this machine's architecture.
        /// </summary>
        private class Context : IApplicationContext, IPackageManagerModel
        {
            /// <summary>
            /// Maps a package name to its installed version. A name absent here counts as not
            /// installed, because GetInstalledPackageMetadata then returns null.
            /// </summary>
            public Dictionary<string, string> Installed { get; } = new Dictionary<string, string>();

            public string Architecture { get; set; } = "windows_x64";

            /// <summary>
            /// One object serves as both the application context and its package-manager model.
            /// </summary>
            public IPackageManagerModel PackageManagerModel => this;

            /// <summary>
            /// ignoreEpoch is not used. Versions compare as System.Version, so 26.5.0 &lt; 26.5.1
            /// &lt; 27.0.0, and a string that is not dotted numbers makes the comparer throw.
            /// </summary>
            public IComparer<string> CreatePackageVersionComparer(bool ignoreEpoch) =>
                Comparer<string>.Create((left, right) => new Version(left).CompareTo(new Version(right)));

            /// <summary>
            /// Compatibility is an exact string match against the single Architecture value.
            /// </summary>
            public bool IsCompatiblePackageArchitecture(string architecture) => architecture == Architecture;

            public PackageMetadataViewModel GetInstalledPackageMetadata(string packageName) =>
                Installed.TryGetValue(packageName, out var version) ? new PackageMetadataViewModel { Version = version } : null;
        }

        /// <summary>
        /// Single throws when the catalog has no match or more than one, so a changed catalog fails
        /// the test at the lookup.
        /// </summary>
        private static StoreItemDownload Download(int itemId, string version) =>
            Catalog.Items.Single(item => item.Id == itemId).DownloadItems.Single(download => download.DownloadItemVersion == version);

        [Fact]
        public void ChoosesTheDefaultInstallerFromThisMachineAndTheUiLanguage()
        {
            // A Japanese UI culture should make the Japanese installer the default wherever one is
            // offered.
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            var viewModel = new StoreItemDownloadViewModel(Download(117397, "2026 Q2"), _context);

            Assert.Equal(new[] { "64-bit", "32-bit" }, viewModel.AvailableBitnesses);
            Assert.Equal(Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit", viewModel.AvailableBitnesses[viewModel.SelectedBitnessIndex]);
            // Language checks run only on 64-bit systems, where the 64-bit bitness is preselected.
            if (Environment.Is64BitOperatingSystem)
            {
                Assert.Equal(new[] { "English", "Japanese" }, viewModel.AvailableLanguages);
                Assert.Equal("daq-2026q2-x64-ja", viewModel.SelectedInstaller.Guid);
            }
        }

        [Fact]
        public void ChangingTheBitnessKeepsTheLanguageWhileItIsOffered()
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            var viewModel = new StoreItemDownloadViewModel(Download(117397, "2026 Q2"), _context);

            // Index 1 is 32-bit, and selecting it moves the language to English.
            viewModel.SelectedBitnessIndex = 1;
            Assert.Equal("English", viewModel.AvailableLanguages[viewModel.SelectedLanguageIndex]);
            Assert.Equal("daq-2026q2-x86-en", viewModel.SelectedInstaller.Guid);

            // Back on 64-bit, Japanese is offered again, but English stays selected because the
            // current language is still available.
            viewModel.SelectedBitnessIndex = 0;
            Assert.Equal("English", viewModel.AvailableLanguages[viewModel.SelectedLanguageIndex]);
            Assert.Equal("daq-2026q2-x64-en", viewModel.SelectedInstaller.Guid);
        }

        /// <summary>
        /// Traced against the latest update, 26.5.1: nothing installed gives Installable, and
        /// 26.5.0 is older so it gives Upgradable. An equal version gives Removable, and 27.0.0 is
        /// newer so no action is offered.
        /// </summary>
        [Theory]
        [InlineData(null, StoreItemDownloadState.Installable)]
        [InlineData("26.5.0", StoreItemDownloadState.Upgradable)]
        [InlineData("26.5.1", StoreItemDownloadState.Removable)]
        [InlineData("27.0.0", StoreItemDownloadState.UnactionableOlderThanInstalledVersion)]
        public void ComparesTheLatestUpdateWithTheInstalledPackage(string installedVersion, StoreItemDownloadState expected)
        {
            // The null case leaves the package out of Installed, which models a package that is
            // not installed.
            if (installedVersion != null)
            {
                _context.Installed["ni-daq"] = installedVersion;
            }

            var viewModel = new StoreItemDownloadViewModel(Download(117397, "2026 Q2"), _context);
            // Selecting 64-bit explicitly keeps the result independent of the host's bitness.
            viewModel.SelectedBitnessIndex = 0;

            Assert.Equal(expected, viewModel.StoreItemDownloadPackageState);
        }

        [Fact]
        public void CannotActOnAnIncompatibleArchitectureOrMissingUpdates()
        {
            // Moving the machine away from windows_x64 must block any action on item 117397.
            _context.Architecture = "windows_arm64";

            Assert.Equal(StoreItemDownloadState.UnactionableArchitectureIncompatible,
                new StoreItemDownloadViewModel(Download(117397, "2026 Q2"), _context).StoreItemDownloadPackageState);
            // Item 117400 is expected to report incomplete store data even though the architecture
            // is also incompatible, so that state wins over the architecture check.
            Assert.Equal(StoreItemDownloadState.UnactionableIncompleteStoreData,
                new StoreItemDownloadViewModel(Download(117400, "2027 Preview"), _context).StoreItemDownloadPackageState);
        }

        [Fact]
        public void AnInstallerForAllLanguagesListsEveryLanguage()
        {
            var viewModel = new StoreItemDownloadViewModel(Download(117397, "2025 Q3"), _context);

            // An all-languages installer yields a single entry: the language names sorted
            // alphabetically and joined with commas.
            Assert.Equal("Chinese, English, French, German, Japanese, Korean", Assert.Single(viewModel.AvailableLanguages));
        }

        [Fact]
        public void ShowsAnInstallersVersionsReleaseNotesAndSuiteContents()
        {
            // Both view models take the same version comparer, which orders the updates and picks
            // the latest.
            var installer = new StoreItemInstallerViewModel(
                Download(117397, "2026 Q2").Installers[0], _context.CreatePackageVersionComparer(false));
            var suite = new StoreItemInstallerViewModel(
                Download(117410, "2026 Q2").Installers[0], _context.CreatePackageVersionComparer(false));

            // Updates are listed oldest first, while release notes come newest first.
            Assert.Equal(new[] { "26.5.0", "26.5.1" }, installer.Updates.Select(update => update.PackageVersion));
            Assert.Equal("26.5.1", installer.LatestUpdate.UpdateVersion);
            var newest = installer.ReleaseNotes.First();
            Assert.Equal("26.5.1", newest.FirstPart);
            Assert.Equal("Fixes a timing error.", newest.SecondPart);
            // Suite contents come from item 117410. A component shipped for both bitnesses shows
            // them joined in one string.
            var driver = suite.SuiteContents.First();
            Assert.Equal("32-bit, 64-bit", driver.DisplayBitness);
            Assert.Equal("Drivers", driver.DisplayCategory);
        }
    }
}
