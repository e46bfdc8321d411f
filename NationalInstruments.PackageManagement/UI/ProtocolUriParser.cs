using System;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Used to parse a protocol URI (i.e. nipkg://1.0/stores-dev/item/117397) to get
    /// the relevant parts of that URL to perform an action
    /// </summary>
    public class ProtocolUriParser
    {
        #region Members

        /// <summary>
        /// Compared with ==, so matching is case-sensitive. Uri.Scheme is always lowercase, so a
        /// scheme typed in capitals still matches.
        /// </summary>
        private static readonly string _nipkgScheme = "nipkg";
        private static readonly string _storeUrlHost = "store";
        /// <summary>
        /// Action values keep a trailing slash because Uri.Segments includes it, e.g. "item/".
        /// </summary>
        private static readonly string _displayAction = "item/";
        private static readonly string _installAction = "install-item/";
        private static readonly string _searchAction = "items";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uriString">The URI to parse</param>
        public ProtocolUriParser(string uriString)
        {
            // Stays NotSet when the string is empty, the scheme or host differ, or the path is too
            // short, and IsValid then reports false.
            Controller = ProtocolController.NotSet;
            if (!string.IsNullOrEmpty(uriString))
            {
                // Decoded before parsing. A malformed string makes new Uri throw
                // UriFormatException, which leaves this constructor.
                var uri = new Uri(UrlHandler.Decode(uriString));
                if (uri.Scheme == _nipkgScheme && uri.Host == _storeUrlHost)
                {
                    var actionSegments = uri.Segments;
                    if(actionSegments.Length > 2)
                    {
                        Version = actionSegments[1];

                        // Gets the action noun (i.e..."install-item/")
                        string action = actionSegments[2];

                        // Handle "items" action specially as it is the only action
                        // that has no additional lower segments (a browser may end it with "/")
                        if (action.TrimEnd('/') == _searchAction)
                        {
                            Controller = ProtocolController.SearchStoreItem;
                        }
                        else if (actionSegments.Length > 3)
                        {
                            // For "item/" we treat the value as a Store item ID
                            // For "install-item/" we treat the value as an installer ID
                            // Some browsers end the URL with redundant separation chars,
                            // so a trailing "/" is removed from the value
                            string value = actionSegments[3];
                            if (value.EndsWith("/", StringComparison.Ordinal))
                            {
                                value = value.Remove(value.Length - 1);
                            }

                            // The action must carry its trailing slash to match. An action that is
                            // the last segment has none, so it matches neither branch and leaves
                            // NotSet.
                            if (action == _displayAction)
                            {
                                StoreItemID = value;
                                Controller = ProtocolController.DisplayStoreItem;
                            }
                            else if(action == _installAction)
                            {
                                StoreInstallerGuid = value;
                                Controller = ProtocolController.InstallStoreMajorVersion;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates if the URI is valid and was fully parsed
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Only item links have their value checked. Install and search links count as
                // valid once they are recognized.
                switch (Controller)
                {
                    case ProtocolController.NotSet:
                        return false;
                    case ProtocolController.DisplayStoreItem:
                        return IsValidStoreItemId(StoreItemID);
                    case ProtocolController.InstallStoreMajorVersion:
                    case ProtocolController.SearchStoreItem:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The version reference that is expected in the URL
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// The ID of the store item being referenced in an "item" URL
        /// </summary>
        public string StoreItemID { get; private set; }

        /// <summary>
        /// The ID of the installer being referenced in an "install-item" URL
        /// </summary>
        public string StoreInstallerGuid { get; private set; }
        
        /// <summary>
        /// Identifies what controller should be used to handle the URI
        /// </summary>
        public ProtocolController Controller { get; private set; }
        #endregion

        #region Local Methods

        // Inspects the StoreItemID value to verify it is safe (something has tunneled
        // through any safe guards?)
        private bool IsValidStoreItemId(string storeItemId)
        {
            // The id must parse as an Int32, e.g. "117397". Text containing a space, a slash or
            // encoded characters fails.
            return !storeItemId.Contains(" ")
                   && !storeItemId.Contains("/")
                   && !UrlHandler.IsUrlEncoded(storeItemId)
                   && Int32.TryParse(storeItemId, out _);
        }

        #endregion
    }
}
