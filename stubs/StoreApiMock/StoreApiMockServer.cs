// Stands in for the vendor's store service and its service locator: a small HTTP server on
// 127.0.0.1 that answers the store api's requests from a catalog file, with the library's own models.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using NationalInstruments.PackageManagement.Store;
using NationalInstruments.PackageManagement.Store.Models;

namespace StoreApiMock
{
    /// <summary>
    /// The store's catalog: its categories and items.
    /// </summary>
    [DataContract]
    public class StoreCatalog
    {
        [DataMember(Name = "categories")]
        public List<StoreCategory> Categories { get; set; }

        [DataMember(Name = "items")]
        public List<StoreItem> Items { get; set; }
    }

    /// <summary>
    /// Answers the service locator and the store api's requests from a catalog.
    /// </summary>
    public sealed class StoreApiMockServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly StoreCatalog _catalog;
        private readonly string _key;

        /// <param name="port">The loopback port, or 0 for a free one.</param>
        /// <param name="key">The api key that the locator and every store request must name.</param>
        /// <param name="catalogPath">The catalog file, by default the catalog.json beside the program.</param>
        public StoreApiMockServer(int port, string key, string catalogPath = null)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            _key = key;
            _catalog = JsonSerializer.Deserialize<StoreCatalog>(
                File.ReadAllText(catalogPath ?? Path.Combine(AppContext.BaseDirectory, "catalog.json")));
            Address = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(Address + "/");
        }

        /// <summary>
        /// Gets the server's address, without a trailing slash.
        /// </summary>
        public string Address { get; }

        /// <summary>
        /// Gets the analytics reports received, in order.
        /// </summary>
        public List<object> ReceivedReports { get; } = new List<object>();

        public void Start()
        {
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                _ = Task.Run(() => Respond(context));
            }
        }

        private void Respond(HttpListenerContext context)
        {
            int status;
            object answer;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                (status, answer) = Answer(context.Request, body);
            }
            catch (SerializationException)
            {
                (status, answer) = (400, new AnalyticsResponse { Code = 400, Message = "The body could not be read." });
            }

            var bytes = Encoding.UTF8.GetBytes(answer == null ? string.Empty : JsonSerializer.Serialize(answer));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private (int, object) Answer(HttpListenerRequest request, string body)
        {
            var segments = request.Url.AbsolutePath.Trim('/').Split('/').ToList();
            if (segments.Count == 2 && segments[0] == "locator")
            {
                return segments[1] == _key + ".json" ? (200, Locate()) : (404, null);
            }

            // The preview base serves the same catalog.
            if (segments[0] == "preview")
            {
                segments.RemoveAt(0);
            }

            if (segments.Count < 3 || segments[0] != StoreApi.StoreDefaultVersion)
            {
                return (404, null);
            }

            if (request.Headers[StoreApi.StoreServiceHeader] != _key)
            {
                return (401, null);
            }

            // Past the version and the locale.
            var route = string.Join("/", segments.Skip(2));
            var isPost = request.HttpMethod == "POST";
            switch (route)
            {
                case "categories":
                    return (200, _catalog.Categories);
                case "items":
                    return (200, SearchItems(request, isPost ? JsonSerializer.Deserialize<StoreParameters.StoreSearchParameters>(body) : null));
                case "items/related":
                    return (200, SearchPackage(request.QueryString["packageName"]));
                case "analytics/download/started" when isPost:
                    var started = JsonSerializer.Deserialize<AnalyticsDownloadStarted>(body);
                    return Report("download started", started, started?.Name, started?.Version);
                case "analytics/download/completed" when isPost:
                    var completed = JsonSerializer.Deserialize<AnalyticsDownloadCompleted>(body);
                    return Report("download completed", completed, completed?.Name, completed?.Version);
            }

            var item = segments.Count == 4 && segments[2] == "items"
                ? _catalog.Items.FirstOrDefault(storeItem => storeItem.Id.ToString() == segments[3])
                : null;
            return item != null ? (200, item) : (404, null);
        }

        private ServiceDefinitionResponse Locate()
        {
            return new ServiceDefinitionResponse
            {
                Services = new List<ServiceDefinition>
                {
                    new ServiceDefinition
                    {
                        Name = "Store Api Service",
                        ServiceId = StoreApi.StoreDefaultServiceId,
                        Version = StoreApi.StoreDefaultVersion,
                        Enabled = true,
                        Base = Address + "/",
                        BaseInternal = Address + "/preview/",
                    },
                },
            };
        }

        private StoreItemsResponse SearchItems(HttpListenerRequest request, StoreParameters.StoreSearchParameters search)
        {
            var query = request.QueryString["query"] ?? string.Empty;
            var items = _catalog.Items.Where(item =>
                (item.Name ?? string.Empty).Contains(query, StringComparison.OrdinalIgnoreCase) ||
                (item.ShortDescription ?? string.Empty).Contains(query, StringComparison.OrdinalIgnoreCase));
            if (search?.Categories?.Count > 0)
            {
                items = items.Where(item => item.Categories?.Any(category => search.Categories.Contains(category.Id)) == true);
            }

            var found = items.ToList();
            int.TryParse(request.QueryString["pagesize"], out var pageSize);
            int.TryParse(request.QueryString["pagenumber"], out var pageNumber);
            pageSize = pageSize > 0 ? pageSize : Math.Max(1, found.Count);
            pageNumber = Math.Max(1, pageNumber);
            var totalPages = (found.Count + pageSize - 1) / pageSize;

            return new StoreItemsResponse
            {
                PageNumber = pageNumber,
                PageSize = pageSize,
                TotalPages = totalPages,
                TotalItems = found.Count,
                NextPage = pageNumber < totalPages ? PageLink(request.Url, pageNumber + 1) : null,
                PreviousPage = pageNumber > 1 ? PageLink(request.Url, pageNumber - 1) : null,
                Url = request.Url.ToString(),
                Results = found.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList(),
            };
        }

        private static string PageLink(Uri url, int pageNumber)
        {
            var query = HttpUtility.ParseQueryString(url.Query);
            query["pagenumber"] = pageNumber.ToString();
            return new UriBuilder(url) { Query = query.ToString() }.Uri.ToString();
        }

        private StorePackageSearchResponse SearchPackage(string packageName)
        {
            var results = new List<StoreItemPackageSearchMajorRelease>();
            foreach (var item in _catalog.Items)
            {
                foreach (var download in item.DownloadItems ?? new List<StoreItemDownload>())
                {
                    var installers = (download.Installers ?? new List<StoreItemInstaller>())
                        .Where(installer => installer.Updates?.Any(update => update.PackageName == packageName) == true)
                        .ToList();
                    if (installers.Count == 0)
                    {
                        continue;
                    }

                    var versions = installers.SelectMany(installer => installer.Updates)
                        .Where(update => update.PackageName == packageName)
                        .Select(update => update.PackageVersion)
                        .Distinct();

                    results.Add(new StoreItemPackageSearchMajorRelease
                    {
                        Id = item.Id,
                        Name = item.Name,
                        LastUpdated = item.LastUpdated,
                        IsSuite = item.IsSuite,
                        MajorVersion = download.DownloadItemVersion,
                        VirtualProductPackageName = packageName,
                        MatchedPackages = versions.Select(version => new StorePackage { Name = packageName, Version = version }).ToList(),
                        Feeds = installers.SelectMany(installer => installer.Repositories ?? new List<StoreItemFeed>()).ToList(),
                    });
                }
            }

            return new StorePackageSearchResponse { TotalItems = results.Count, Results = results };
        }

        private (int, object) Report(string kind, object report, string name, string version)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(version))
            {
                return (400, new AnalyticsResponse { Code = 400, Message = "A report needs a name and a version." });
            }

            lock (ReceivedReports)
            {
                ReceivedReports.Add(report);
            }

            Console.WriteLine($"Analytics, {kind}: {name} {version}");
            return (200, new AnalyticsResponse { Code = 200, Message = "OK" });
        }
    }
}
