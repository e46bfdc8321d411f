// An example caller of the store library: reads a nipkg://store link, gets its item from the store
// and shows each download as the package manager's screens would.
// Usage: dotnet run --project example -- <locator URL> <key> <nipkg://store/.../item/ID link>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Models;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.UI;

namespace StoreExample
{
    public static class Program
    {
        /// <summary>
        /// Sent both as the store client's user agent and to the service definition factory, so
        /// requests from both carry the same name.
        /// </summary>
        private const string UserAgent = "StoreExample/1.0";

        /// <summary>
        /// The caller's part: nothing is installed, versions compare as dotted numbers, and this machine's architecture.
        /// </summary>
        private class ApplicationContext : IApplicationContext, IPackageManagerModel
        {
            public IPackageManagerModel PackageManagerModel => this;

            /// <summary>
            /// Compares as dotted versions only when both strings parse; otherwise it falls back to
            /// ordinal order. For example, "1.10" against "1.9" parses as 1.10 &gt; 1.9, while
            /// ordinal comparison alone would put "1.10" first.
            /// </summary>
            public IComparer<string> CreatePackageVersionComparer(bool ignoreEpoch) =>
                Comparer<string>.Create((left, right) => Version.TryParse(left, out var leftVersion) && Version.TryParse(right, out var rightVersion)
                    ? leftVersion.CompareTo(rightVersion)
                    : string.CompareOrdinal(left, right));

            /// <summary>
            /// Any other architecture string is rejected, and windows_x64 counts only on a 64-bit
            /// operating system.
            /// </summary>
            public bool IsCompatiblePackageArchitecture(string architecture) =>
                architecture == "windows_all" || architecture == "windows_x86" || (architecture == "windows_x64" && Environment.Is64BitOperatingSystem);

            /// <summary>
            /// Returning null for every name reports every package as not installed.
            /// </summary>
            public PackageMetadataViewModel GetInstalledPackageMetadata(string packageName) => null;
        }

        public static async Task<int> Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: StoreExample <locator URL> <key> <nipkg://store/.../item/ID link>");
                return 1;
            }

            // Stays null when the parser throws UriFormatException, so the check below handles a
            // malformed link and an invalid one the same way.
            ProtocolUriParser link = null;
            try
            {
                link = new ProtocolUriParser(args[2]);
            }
            catch (UriFormatException)
            {
            }

            // The null-conditional compare is false for both a null link and IsValid false; the
            // link must also name the store item controller.
            if (link?.IsValid != true || link.Controller != ProtocolController.DisplayStoreItem)
            {
                Console.Error.WriteLine($"Not a link to a store item: {args[2]}");
                return 1;
            }

            using (var storeApi = new StoreApi(UserAgent))
            {
                // Initialization must finish before GetItemAsync; the locator URL and key come
                // from the first two arguments.
                await storeApi.InitAsync(new StoreServiceDefinitionFactory(UserAgent, new Uri(args[0]), args[1]), CultureInfo.CurrentUICulture);
                var item = await storeApi.GetItemAsync(new StoreParameters { ItemId = int.Parse(link.StoreItemID) });
                Console.WriteLine($"{item.Name} ({item.Id})");

                var applicationContext = new ApplicationContext();
                foreach (var download in item.DownloadItems)
                {
                    // Each download gets its own view model, but all of them share the one
                    // application context.
                    var viewModel = new StoreItemDownloadViewModel(download, applicationContext);
                    var installer = viewModel.SelectedInstaller;
                    Console.WriteLine($"  {viewModel.DownloadItemVersion}");
                    // ElementAtOrDefault yields null, printed as empty, when the selected index
                    // falls outside the list, such as -1 on an empty one.
                    Console.WriteLine($"    bitness:   {string.Join(" | ", viewModel.AvailableBitnesses)} (selected: {viewModel.AvailableBitnesses.ElementAtOrDefault(viewModel.SelectedBitnessIndex)})");
                    Console.WriteLine($"    languages: {string.Join(" | ", viewModel.AvailableLanguages)} (selected: {viewModel.AvailableLanguages.ElementAtOrDefault(viewModel.SelectedLanguageIndex)})");
                    // Prints an empty GUID when no installer is selected, and "none" when there is
                    // no installer or no latest update.
                    Console.WriteLine($"    installer: {installer?.Guid}, latest update {installer?.LatestUpdate?.UpdateVersion ?? "none"}");
                    Console.WriteLine($"    state:     {viewModel.StoreItemDownloadPackageState}");
                }
            }

            return 0;
        }
    }
}
