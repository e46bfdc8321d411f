using System;
using System.Globalization;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.Store
{
    /// <summary>
    /// The store uri provider provides urls for the various REST requests.
    /// </summary>
    public sealed class StoreUriProvider
    {
        private ServiceDefinition _serviceDefinition;
        private string _locale;

        /// <summary>
        /// Constructs a new store uri provider
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="serviceDefinition"></param>
        public StoreUriProvider(CultureInfo culture, ServiceDefinition serviceDefinition)
        {
            // Goes through the Locale setter, so the culture name is normalized or replaced with
            // "en-US". The culture must not be null.
            Locale = culture.Name;
            _serviceDefinition = serviceDefinition;
        }

        /// <summary>
        /// Gets the store api base url.
        /// </summary>
        public Uri BaseUri
        {
            // A new Uri is built on each read. It throws if the definition's base is not an
            // absolute uri.
            get { return new Uri(_serviceDefinition.Base); }
        }

        /// <summary>
        /// Gets the preview base url.
        /// </summary>
        public Uri PreviewUri
        {
            get { return new Uri(_serviceDefinition.BaseInternal); }
        }

        /// <summary>
        /// Gets the version for the store api.
        /// </summary>
        public string Version
        {
            get { return _serviceDefinition.Version; }
        }

        /// <summary>
        /// Gets or sets the locale for the UI in ICU formatted language/country codes.
        /// </summary>
        public string Locale
        {
            get { return _locale; }
            set
            {
                string usAmericanLocale = "en-US";

                // Cleared first so that a failed lookup leaves it empty and the check below puts
                // "en-US" in its place.
                _locale = string.Empty;

                try
                {
                    // Neutral names become specific ones, e.g. "de" becomes "de-DE". "zh" is
                    // always sent as "en-US". Only CultureNotFoundException is caught.
                    _locale = CultureInfo.CreateSpecificCulture(value == "zh" ? usAmericanLocale : value).Name;
                }
                catch (CultureNotFoundException)
                {
                }

                if (string.IsNullOrEmpty(_locale))
                {
                    _locale = usAmericanLocale;
                }
            }
        }

        /// <summary>
        /// Gets a uri for the request type and parameters.
        /// </summary>
        /// <param name="requestType">The store request Type.</param>
        /// <param name="parameters">The store request parameters.</param>
        /// <param name="usePreview"> Should preview be used</param>
        /// <returns>A REST Uri.</returns>
        public Uri GetStoreUri(StoreRequestType requestType, StoreParameters parameters, bool usePreview)
        {
            Uri uriBase = usePreview ? PreviewUri : BaseUri;

            switch (requestType)
            {
                // http://<url>/<version>/<locale>/categories
                case StoreRequestType.Categories:
                    return new Uri(uriBase, string.Format("{0}/{1}/categories", Version, Locale));

                // http://<url>/<version>/<locale>/items/related
                case StoreRequestType.SearchPackage:
                    return new Uri(uriBase, string.Format("{0}/{1}/items/related", Version, Locale));

                // http://<url>/<version>/<locale>/items
                case StoreRequestType.Items:
                    return new Uri(uriBase, string.Format("{0}/{1}/items", Version, Locale));

                // http://<url>/<version>/<locale>/items/<itemId>
                case StoreRequestType.Item:
                    return new Uri(uriBase, string.Format("{0}/{1}/items/{2}", Version, Locale, parameters.ItemId));

                // http://<url>/<version>/<locale>/analytics/download/started
                case StoreRequestType.AnalyticsDownloadStarted:
                    return new Uri(uriBase, string.Format("{0}/{1}/analytics/download/started", Version, Locale));

                // http://<url>/<version>/<locale>/analytics/download/completed
                case StoreRequestType.AnalyticsDownloadCompleted:
                    return new Uri(uriBase, string.Format("{0}/{1}/analytics/download/completed", Version, Locale));
            }

            // Reached for every request type not handled by the switch above.
            throw new StoreApiException(StoreApiException.StoreApiError.InvalidRequestType, new string[] { requestType.ToString() }, null);
        }
    }
}
