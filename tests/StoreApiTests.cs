/*
 * Runs StoreApi and StoreHelper against the local store server, which StoreServer starts once for
 * the whole test class on a free loopback port with a fixed key. Most tests initialize a StoreApi
 * through the server's locator or through a direct base address and then check what the server's
 * catalog and routes return. Small classes in the test record progress, supply registry values, or
 * answer every request with JSON null. One test answers 407 from a raw TCP listener to check proxy
 * reporting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;
using StoreApiMock;
using Xunit;

namespace NationalInstruments.PackageManagement.Tests
{
    /// <summary>
    /// xUnit creates one instance for all tests of StoreApiTests and disposes it after they finish,
    /// so every test shares one server and its ReceivedReports list.
    /// </summary>
    public sealed class StoreServer : IDisposable
    {
        public const string Key = "test-key";

        public StoreServer()
        {
            Server = new StoreApiMockServer(0, Key);
            Server.Start();
        }

        public StoreApiMockServer Server { get; }

        /// <summary>
        /// The server answers the locator only at locator/test-key.json below this address, so a
        /// factory given another key gets a 404.
        /// </summary>
        public Uri Locator => new Uri(Server.Address + "/locator");

        /// <summary>
        /// Each call builds and initializes a new StoreApi, and the caller must dispose it.
        /// </summary>
        public async Task<StoreApi> CreateApiAsync()
        {
            var api = new StoreApi("StoreTests/1.0");
            await api.InitAsync(new StoreServiceDefinitionFactory("StoreTests/1.0", Locator, Key), new CultureInfo("en-US"));
            return api;
        }

        public void Dispose() => Server.Dispose();
    }

    public class StoreApiTests : IClassFixture<StoreServer>
    {
        private readonly StoreServer _store;

        public StoreApiTests(StoreServer store)
        {
            _store = store;
        }

        private class Progress : IProgress<GetServiceDefinitionProgress>
        {
            /// <summary>
            /// Holds the percentages in the order they were reported.
            /// </summary>
            public List<int> Percentages { get; } = new List<int>();

            public void Report(GetServiceDefinitionProgress value) => Percentages.Add(value.Percentage);
        }

        private class Registry : IRegistrySource
        {
            public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

            /// <summary>
            /// Like RegistrySource off Windows, it returns defaultValue for any name it does not
            /// hold.
            /// </summary>
            public string GetRegistryValue(string valueName, string defaultValue = null) =>
                Values.TryGetValue(valueName, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Answers every request with the JSON text null, so the test sees how StoreApi handles an
        /// answer that deserializes to nothing. Its event ignores subscribers and never fires.
        /// </summary>
        private class NullAnswer : IStoreRequestExecutor
        {
            public event EventHandler<ProxyAuthenticationRequiredEventArgs> ProxyAuthenticationRequired { add { } remove { } }

            public TimeSpan Timeout { get; set; }

            public Task<string> ExecuteJsonRequest(Uri requestUri, string getParameters, HttpContent postParameters, Dictionary<string, string> requestHeaders = null) =>
                Task.FromResult("null");

            public void Dispose()
            {
            }
        }

        [Fact]
        public async Task LocatesTheStoreAndReportsProgress()
        {
            var progress = new Progress();
            var factory = new StoreServiceDefinitionFactory("StoreTests/1.0", _store.Locator, StoreServer.Key) { ProgressReporter = progress };
            using (var api = new StoreApi("StoreTests/1.0"))
            {
                await api.InitAsync(factory, new CultureInfo("en-US"));

                // BaseUri is the locator's Base (Address + "/"), not the preview base.
                Assert.Equal(new Uri(_store.Server.Address + "/"), api.UriProvider.BaseUri);
                // One successful locate reports exactly 0, 50 and 100, in that order.
                Assert.Equal(new[] { 0, 50, 100 }, progress.Percentages);
            }
        }

        [Fact]
        public async Task LocatingFailsForAServiceVersionTheLocatorDoesNotList()
        {
            // The server's locator lists a single service, with StoreApi.StoreDefaultVersion as
            // its version, so asking for version 3 is expected to find no match.
            using (var api = new StoreApi("StoreTests/1.0") { StoreVersion = "3" })
            {
                var error = await Assert.ThrowsAsync<StoreApiException>(() =>
                    api.InitAsync(new StoreServiceDefinitionFactory("StoreTests/1.0", _store.Locator, StoreServer.Key), CultureInfo.InvariantCulture));

                Assert.Equal(StoreApiException.StoreApiError.InvalidServiceDefinition, error.Error);
            }
        }

        [Fact]
        public async Task RegistryLocatorOverrideAndOverrideFactoryReachTheStore()
        {
            var registry = new Registry();
            registry.Values["StoreApiServiceLocatorOverride"] = _store.Locator.ToString();
            // locator.invalid uses a reserved domain that cannot resolve, so this factory only
            // works if it reads StoreApiServiceLocatorOverride from the registry and uses the
            // server's locator instead.
            var overridden = new StoreServiceDefinitionFactory("StoreTests/1.0", new Uri("http://locator.invalid/locator"), StoreServer.Key, registry);
            // Uses the given base address directly, without asking the locator.
            var direct = new StoreServiceDefinitionOverrideFactory(_store.Server.Address + "/", "StoreTests/1.0", StoreServer.Key);

            foreach (IServiceDefinitionFactory factory in new IServiceDefinitionFactory[] { overridden, direct })
            {
                using (var api = new StoreApi("StoreTests/1.0", new StoreApiOptions(registrySource: registry)))
                {
                    await api.InitAsync(factory, new CultureInfo("en-US"));
                    // The server returns the catalog's categories unchanged, so both paths must
                    // yield the same three.
                    Assert.Equal(3, (await api.GetCategoriesAsync(new StoreParameters())).Count);
                }
            }
        }

        [Fact]
        public async Task ListsCategoriesOnlyOnceInitialized()
        {
            using (var uninitialized = new StoreApi("StoreTests/1.0"))
            {
                // Without InitAsync, requests throw InvalidOperationException rather than reaching
                // any server.
                await Assert.ThrowsAsync<InvalidOperationException>(() => uninitialized.GetCategoriesAsync(new StoreParameters()));
            }

            using (var api = await _store.CreateApiAsync())
            {
                var categories = await api.GetCategoriesAsync(new StoreParameters());

                // The order is the catalog's order, because the server returns its category list
                // as it is.
                Assert.Equal(new[] { "Drivers", "Toolkits", "Suites" }, categories.Select(category => category.Name));
            }
        }

        [Fact]
        public async Task SearchesItemsByPageAndPostedCategories()
        {
            using (var api = await _store.CreateApiAsync())
            {
                // The server matches the query case-insensitively against Name or
                // ShortDescription, which finds 3 items. With a page size of 2, it counts (3 + 2 -
                // 1) / 2 = 2 pages, and page 2 skips 2 items and takes 1. PreviousPage is set
                // because 2 > 1, and NextPage is null because 2 is not less than 2.
                var secondPage = await api.GetItemsAsync(new StoreParameters { Query = "MEASUREMENT", PageSize = 2, PageNumber = 2 });

                Assert.Equal(3, secondPage.TotalItems);
                Assert.Equal(2, secondPage.TotalPages);
                Assert.Equal("Test Bench Suite", Assert.Single(secondPage.Results).Name);
                Assert.NotNull(secondPage.PreviousPage);
                Assert.Null(secondPage.NextPage);

                // Giving SearchParameters makes the request a POST, and the server then keeps only
                // items with a category whose id is in the posted list. The lowercase query checks
                // that case does not matter.
                var parameters = new StoreParameters { Query = "measurement", SearchParameters = new StoreParameters.StoreSearchParameters() };
                parameters.SearchParameters.Categories.Add("20");
                var toolkits = await api.GetItemsAsync(parameters);

                Assert.Equal("Vision Toolkit", Assert.Single(toolkits.Results).Name);
            }
        }

        [Fact]
        public async Task GetsOneItemAndFailsForAnUnknownOne()
        {
            using (var api = await _store.CreateApiAsync())
            {
                // Read through the server's route version/locale/items/<id>.
                var item = await api.GetItemAsync(new StoreParameters { ItemId = 117397 });

                Assert.Equal("Data Acquisition Driver", item.Name);
                Assert.Equal(new DateTime(2026, 5, 4, 10, 0, 0, DateTimeKind.Utc), item.LastUpdated.ToUniversalTime());
                var dotted = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                dotted.DateTimeFormat.TimeSeparator = ".";
                CultureInfo.CurrentCulture = dotted;
                // Reassigning LastUpdated under a culture whose time separator is "." checks that
                // the setter keeps the same instant. CurrentCulture stays changed for the rest of
                // this test.
                item.LastUpdated = item.LastUpdated;
                Assert.Equal(new DateTime(2026, 5, 4, 10, 0, 0, DateTimeKind.Utc), item.LastUpdated.ToUniversalTime());
                Assert.Equal(new[] { "2026 Q2", "2025 Q3" }, item.DownloadItems.Select(download => download.DownloadItemVersion));
                // The server answers 404 for an id not in the catalog, which surfaces as
                // HttpRequestException.
                await Assert.ThrowsAsync<HttpRequestException>(() => api.GetItemAsync(new StoreParameters { ItemId = 999 }));

                api.RequestExecutor = new NullAnswer();
                // When the answer is JSON null, StoreApi reports StoreItemNotFound instead of
                // returning null.
                var error = await Assert.ThrowsAsync<StoreApiException>(() => api.GetItemAsync(new StoreParameters { ItemId = 999 }));
                Assert.Equal(StoreApiException.StoreApiError.StoreItemNotFound, error.Error);
            }
        }

        [Fact]
        public async Task SearchesByPackageName()
        {
            using (var api = await _store.CreateApiAsync())
            {
                // The server returns one release for each download that has an installer whose
                // updates name this package, and collects that package's distinct versions.
                var response = await api.SearchPackageAsync(new StoreParameters { PackageName = "ni-vision" });

                var release = Assert.Single(response.Results);
                Assert.Equal(117400, release.Id);
                Assert.Equal("2026", release.MajorVersion);
                Assert.Equal("26.0.0", Assert.Single(release.MatchedPackages).Version);
                // Without PackageName, StoreApi throws ArgumentNullException before sending
                // anything.
                await Assert.ThrowsAsync<ArgumentNullException>(() => api.SearchPackageAsync(new StoreParameters()));
            }
        }

        [Fact]
        public async Task SubmitsDownloadAnalytics()
        {
            using (var api = await _store.CreateApiAsync())
            {
                // The server accepts a report only if it has both a name and a version, and
                // otherwise answers 400.
                var started = await api.SubmitAnalyticsAsync(new StoreParameters
                {
                    AnalyticsDownloadStarted = new AnalyticsDownloadStarted { Name = "ni-daq-started", Version = "26.5.1" },
                });
                var sent = new AnalyticsDownloadCompleted
                {
                    Name = "ni-daq-completed",
                    Version = "26.5.1",
                    Status = AnalyticsDownloadCompletedStatus.Succeeded,
                    DownloadedPackages = new List<AnalyticsDownloadedPackage>
                    {
                        new AnalyticsDownloadedPackage { Name = "ni-daq", Bytes = 12345678901 },
                    },
                };
                var completed = await api.SubmitAnalyticsAsync(new StoreParameters { AnalyticsDownloadCompleted = sent });
                // Parameters with neither analytics object are refused with ArgumentException.
                await Assert.ThrowsAsync<ArgumentException>(() => api.SubmitAnalyticsAsync(new StoreParameters()));

                Assert.Equal(200, started.Code);
                Assert.Equal(200, completed.Code);
                List<object> reports;
                // The server adds reports under a lock on this same list from thread-pool threads,
                // so the copy is taken under that lock.
                lock (_store.Server.ReceivedReports)
                {
                    reports = _store.Server.ReceivedReports.ToList();
                }

                Assert.Contains(reports, report => (report as AnalyticsDownloadStarted)?.Name == "ni-daq-started");
                var received = reports.OfType<AnalyticsDownloadCompleted>().Single(report => report.Name == "ni-daq-completed");
                Assert.Equal(AnalyticsDownloadCompletedStatus.Succeeded, received.Status);
                // 12345678901 is larger than int.MaxValue (2147483647), so this checks that the
                // byte count reaches the server as text without being cut.
                Assert.Equal("12345678901", received.DownloadedPackages[0].BytesString);
                // The completion status is written as the uppercase string "SUCCEEDED".
                Assert.Contains("\"status\":\"SUCCEEDED\"", JsonSerializer.Serialize(sent));
            }
        }

        [Fact]
        public async Task FindsAnInstalledPackagesFeedsReleaseAndDownload()
        {
            // StoreHelper gets a delegate, and each call through it initializes a new StoreApi
            // against the server.
            var helper = new StoreHelper(() => _store.CreateApiAsync());
            var installed = new StorePackage { Name = "ni-daq", Version = "26.5.1" };

            var feeds = await helper.GetStoreFeedsAsync(installed);
            var release = await helper.GetStoreItemPackageSearchMajorReleaseAsync(installed);
            var download = await helper.GetStoreItemDownloadAsync(release, installed);

            // The feeds are the repositories of the matching installers, in catalog order.
            Assert.Equal(new[] { "https://download.vendor.example/daq/26.5/x64", "https://download.vendor.example/daq/26.5/x86" }, feeds.Select(feed => feed.Path));
            Assert.Equal("2026 Q2", release.MajorVersion);
            Assert.Equal("daq-2026q2", download.ProductVersionedId);

            var unknown = new StorePackage { Name = "ni-daq", Version = "1.0.0" };
            // A version that no release lists gives an empty release, with Id 0 and no feeds,
            // rather than null or an exception. Its download then has an empty
            // DownloadItemVersion.
            var noRelease = await helper.GetStoreItemPackageSearchMajorReleaseAsync(unknown);
            Assert.Equal(0, noRelease.Id);
            Assert.Empty(noRelease.Feeds);
            Assert.Equal(string.Empty, (await helper.GetStoreItemDownloadAsync(noRelease, unknown)).DownloadItemVersion);
        }

        [Fact]
        public async Task AWrongKeyIsRefused()
        {
            using (var api = new StoreApi("StoreTests/1.0"))
            {
                // The server compares the StoreServiceHeader header with its key and answers 401
                // when they differ. The wrong key therefore shows up only on the first store
                // request.
                await api.InitAsync(new StoreServiceDefinitionOverrideFactory(_store.Server.Address + "/", "StoreTests/1.0", "wrong-key"), new CultureInfo("en-US"));

                await Assert.ThrowsAsync<HttpRequestException>(() => api.GetCategoriesAsync(new StoreParameters()));
            }
        }

        [Fact]
        public async Task AProxyAskingForAuthenticationIsReported()
        {
            // Plays a proxy: it accepts one connection, reads the request line, answers 407 and
            // then closes the connection.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            var proxyAddress = $"http://127.0.0.1:{((IPEndPoint)proxy.LocalEndpoint).Port}";
            var answer = Task.Run(async () =>
            {
                using (var client = await proxy.AcceptTcpClientAsync())
                {
                    var stream = client.GetStream();
                    await new System.IO.StreamReader(stream).ReadLineAsync();
                    var response = Encoding.ASCII.GetBytes("HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"proxy\"\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(response, 0, response.Length);
                }
            });

            // The 10-second timeout ends the request if the listener never answers.
            using (var api = new StoreApi("StoreTests/1.0", proxyAddress) { Timeout = TimeSpan.FromSeconds(10) })
            {
                Uri reported = null;
                api.ProxyAuthenticationRequired += (sender, e) => reported = e.ProxyAddress;

                // The 407 makes InitAsync throw HttpRequestException, and by then the handler must
                // have received the proxy's address.
                await Assert.ThrowsAsync<HttpRequestException>(() =>
                    api.InitAsync(new StoreServiceDefinitionFactory("StoreTests/1.0", _store.Locator, StoreServer.Key), new CultureInfo("en-US")));

                Assert.Equal(new Uri(proxyAddress), reported);
            }

            // Awaiting the task surfaces any exception thrown by the listener.
            await answer;
            proxy.Stop();
        }

        [Fact]
        public void UriProviderChoosesLocaleAndBase()
        {
            var definition = new ServiceDefinition { Base = "http://store.invalid/", BaseInternal = "http://store.invalid/preview/", Version = "2" };
            // For the culture "zh" the provider's locale falls back to en-US. The uri is built
            // from the base, the version, the locale and the route, and passing true selects
            // BaseInternal.
            var provider = new StoreUriProvider(new CultureInfo("zh"), definition);

            Assert.Equal("en-US", provider.Locale);
            Assert.Equal(new Uri("http://store.invalid/preview/2/en-US/categories"), provider.GetStoreUri(StoreRequestType.Categories, new StoreParameters(), true));
            // Filters has no store uri, so the provider throws InvalidRequestType.
            var error = Assert.Throws<StoreApiException>(() => provider.GetStoreUri(StoreRequestType.Filters, new StoreParameters(), false));
            Assert.Equal(StoreApiException.StoreApiError.InvalidRequestType, error.Error);
        }
    }
}
