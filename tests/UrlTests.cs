/*
 * Tests the link and URL helpers. ProtocolUriParser splits a store link into a controller and an
 * item or installer id. UrlHandler adds a product reference to web URLs and reports a launch that
 * fails. FeedNameHelper builds feed names. Each test builds its input inline and checks only the
 * returned values, except the launch test, which captures standard error.
 */
using System;
using System.Globalization;
using System.IO;
using NationalInstruments.PackageManagement.Tools;
using NationalInstruments.PackageManagement.UI;
using Xunit;

namespace NationalInstruments.PackageManagement.Tests
{
    public class UrlTests
    {
        /// <summary>
        /// A trailing slash after the id must not change the controller or the id.
        /// </summary>
        [Theory]
        [InlineData("nipkg://store/1.0/item/117397")]
        [InlineData("nipkg://store/1.0/item/117397/")]
        public void ReadsAnItemLink(string link)
        {
            var parser = new ProtocolUriParser(link);

            Assert.True(parser.IsValid);
            Assert.Equal(ProtocolController.DisplayStoreItem, parser.Controller);
            Assert.Equal("117397", parser.StoreItemID);
        }

        [Fact]
        public void ReadsInstallAndSearchLinks()
        {
            // The install link carries an installer id, not a numeric item id, and the parser
            // exposes it as StoreInstallerGuid instead of StoreItemID.
            var install = new ProtocolUriParser("nipkg://store/1.0/install-item/daq-2026q2-x64-en");
            var search = new ProtocolUriParser("nipkg://store/1.0/items");

            Assert.True(install.IsValid);
            Assert.Equal(ProtocolController.InstallStoreMajorVersion, install.Controller);
            Assert.Equal("daq-2026q2-x64-en", install.StoreInstallerGuid);
            Assert.True(search.IsValid);
            Assert.Equal(ProtocolController.SearchStoreItem, search.Controller);
            // The search link has no id, and its trailing-slash form must map to the same
            // controller.
            Assert.Equal(ProtocolController.SearchStoreItem, new ProtocolUriParser("nipkg://store/1.0/items/").Controller);
        }

        /// <summary>
        /// Each case breaks one part of a good link: the scheme, the host, a space in the id, a
        /// percent-encoded sequence in the id, or a non-numeric id. Any one of them makes IsValid
        /// false.
        /// </summary>
        [Theory]
        [InlineData("https://store/1.0/item/117397")]
        [InlineData("nipkg://shop/1.0/item/117397")]
        [InlineData("nipkg://store/1.0/item/117 397")]
        [InlineData("nipkg://store/1.0/item/117%252F397")]
        [InlineData("nipkg://store/1.0/item/abc")]
        public void RefusesOtherLinks(string link)
        {
            Assert.False(new ProtocolUriParser(link).IsValid);
        }

        /// <summary>
        /// Both strings go through string.Format with the product reference, so {0} marks where it
        /// appears. A URL with no query gains one, and an existing query gets the parameter
        /// appended with &amp;. An old prodref is replaced in place between a and b, a correct one
        /// is left unchanged, and a fragment stays after the query.
        /// </summary>
        [Theory]
        [InlineData("https://www.vendor.example/page", "https://www.vendor.example/page?prodref={0}")]
        [InlineData("https://www.vendor.example/page?a=1", "https://www.vendor.example/page?a=1&prodref={0}")]
        [InlineData("https://www.vendor.example/page?a=1&prodref=other&b=2", "https://www.vendor.example/page?a=1&prodref={0}&b=2")]
        [InlineData("https://www.vendor.example/page?prodref={0}", "https://www.vendor.example/page?prodref={0}")]
        [InlineData("https://www.vendor.example/page#top", "https://www.vendor.example/page?prodref={0}#top")]
        [InlineData("https://www.vendor.example/page?prodref=other#top", "https://www.vendor.example/page?prodref={0}#top")]
        public void AddsTheProductReference(string url, string expected)
        {
            var reference = UI.Shared.NIPkgProductReference.ProductReference;

            Assert.Equal(string.Format(expected, reference), UrlHandler.AddNIPMProductReference(string.Format(url, reference)));
        }

        [Fact]
        public void ALaunchThatFailsIsReported()
        {
            // Pinning the UI culture keeps the reported text in English, so the StartsWith check
            // can match it.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            var standardError = Console.Error;
            var written = new StringWriter();
            // Standard error is redirected to capture the report, then restored in finally so
            // later tests write to the real stream even if LaunchUrl throws.
            Console.SetError(written);
            try
            {
                UrlHandler.LaunchUrl(null);
            }
            finally
            {
                Console.SetError(standardError);
            }

            // The null URL leaves an empty slot in the message, which is why two spaces sit
            // between "page" and "could".
            Assert.StartsWith("Error: The web page  could not be opened.", written.ToString());
        }

        [Fact]
        public void MakesFeedNamesThatOpkgAccepts()
        {
            // The expected names show "feed-" placed before "1st feed" with the space kept. In the
            // second case the dot in 26.5 becomes a dash, Online is lowercased, and the three
            // parts are joined with underscores.
            Assert.Equal("feed-1st feed", FeedNameHelper.CreateValidFeedConfigurationName("1st feed"));
            Assert.Equal("ni-daq_26-5_online", FeedNameHelper.CreateValidFeedNameFromNameVersionAndType("ni-daq", "26.5", "Online"));
        }
    }
}
