using System;
using System.Diagnostics;
using System.Net;
using System.Globalization;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Helper class to use in the process of interrogating URLs
    /// </summary>
    internal static class UrlHandler
    {
        #region Members

        private static readonly string _niDomain = "vendor.example";
        private static readonly string _productReference = Shared.NIPkgProductReference.ProductReference;
        private static readonly string _prodrefParam = "prodref=";

        #endregion
        
        /// <summary>
        /// Un-encodes the provided string
        /// </summary>
        /// <param name="arg">The string to un-encode</param>
        /// <returns>Un-encoded string</returns>
        public static string Decode(string arg)
        {
            // Null, empty and whitespace-only strings are returned unchanged.
            if (!string.IsNullOrWhiteSpace(arg))
            {
                arg = WebUtility.UrlDecode(arg);
            }

            return arg;
        }

        /// <summary>
        /// Determines whether this instance is url encoded.
        /// </summary>
        public static bool IsUrlEncoded(string arg)
        {
            // This is true only when decoding changes the string: "a%20b" and "a+b" both decode to
            // "a b", but "ab" decodes to itself and gives false.
            return arg != WebUtility.UrlDecode(arg);
        }

        /// <summary>
        /// Convenience method to launch a web browser with provided URL
        /// </summary>
        /// <param name="url">The URL</param>
        public static void LaunchUrl(string url)
        {
            // Surround with a try / catch in case we have an issue with the Process.Start
            // method (i.e. if the "url" is invalid in some way)
            try
            {
                // This is a substring match anywhere in the URL, so the path or the query can also
                // trigger the product reference.
                if (url.Contains(_niDomain))
                {
                    url = AddNIPMProductReference(url);
                }

                // A URL is not an executable, so shell execution is needed for the system to open
                // it with its associated handler.
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // If the reference was added before the failure, the message shows the amended
                // URL. A null url also ends here, through the throw from Contains.
                ErrorManager.DisplayErrorMessage(string.Format(
                    CultureInfo.CurrentCulture,
                    Properties.LocalizedStrings.UrlHandler_LaunchUrlError,
                    url), ex.Message, false);
            }
        }

        /// <summary>
        /// Takes a URL and references the product tracking into it.
        /// </summary>
        /// <param name="url">The URL to amend</param>
        /// <returns>The URL amended with the product tracking</returns>
        public static string AddNIPMProductReference(string url)
        {
            if (url.Contains(_prodrefParam))
            {
                /* if this is a url that's already been referenced, return the url */
                if (url.Contains(_productReference))
                {
                    // The product reference may appear anywhere in the URL, not only as the
                    // prodref value, and the URL is then returned as it is.
                    return url;
                }
                /* 
                 * If the prodref param is present, replace the value of the prodref parameter with the product reference.
                 * Parameters could be in different order so some parsing will be required.
                 */
                int startIndex = url.IndexOf(_prodrefParam) + _prodrefParam.Length;
                // Example: "page?prodref=old&x=1#top" keeps "page?prodref=", then appends the
                // reference, then appends "&x=1#top".
                string replacedUrl = url.Substring(0, startIndex);
                replacedUrl += _productReference;

                // prodref param may not be the last param in this url: there still may remain other params
                // or a fragment anchor.
                int ampersandIndex = url.Substring(startIndex).IndexOfAny(new[] { '&', '#' });
                // When neither '&' nor '#' follows, the old value runs to the end of the URL and
                // is dropped entirely.
                if (ampersandIndex != -1)
                {
                    replacedUrl += url.Substring(startIndex + ampersandIndex);
                }

                url = replacedUrl;
            }
            else
            {
                // a fragment anchor stays at the end, after the query string
                int fragmentIndex = url.IndexOf('#');
                string fragment = fragmentIndex == -1 ? string.Empty : url.Substring(fragmentIndex);
                // Example: "page#top" becomes "page?prodref=REF#top", and "page?a=1" becomes
                // "page?a=1&prodref=REF".
                url = url.Substring(0, url.Length - fragment.Length);

                // if the url has no query parameters, add the prodref as query parameter
                if (!url.Contains("?"))
                {
                    url = url + "?";
                }
                else // if there are already one or more parameters, add to end with &
                {
                    url = url + "&";
                }

                // add prodref parameter to end of query string
                url = url + _prodrefParam + _productReference + fragment;
            }

            return url;
        }
    }
}
