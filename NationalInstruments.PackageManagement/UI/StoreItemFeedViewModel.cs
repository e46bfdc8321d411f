/*
 * Wraps a store feed record and exposes its package name, path and feed type as read-only
 * pass-through properties. Installers and suite contents create one per feed.
 */
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.UI
{
    public class StoreItemFeedViewModel : BaseViewModel
    {
        private readonly StoreItemFeed _feed;

        public StoreItemFeedViewModel(StoreItemFeed feed)
        {
            _feed = feed;
        }

        public string PackageName => _feed.PackageName;
        public string Path => _feed.Path;
        public string FeedType => _feed.FeedType;
    }
}
