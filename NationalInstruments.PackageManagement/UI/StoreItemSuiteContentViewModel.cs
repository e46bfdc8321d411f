/*
 * Wraps one entry of a suite's contents and passes its fields through. Feed view models are built
 * once at construction. Category and bitness are reduced to single display strings for the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.PackageManagement.Store.Models;

namespace NationalInstruments.PackageManagement.UI
{
    public class StoreItemSuiteContentViewModel : BaseViewModel
    {
        private readonly StoreItemSuiteContent _suiteContent;

        public StoreItemSuiteContentViewModel(StoreItemSuiteContent suiteContent)
        {
            _suiteContent = suiteContent;
            // Feeds stays null when the model has no feed list, instead of becoming an empty list.
            Feeds = _suiteContent.Feeds?.Select(feed => new StoreItemFeedViewModel(feed)).ToList();
        }

        public int Id => _suiteContent.Id;
        public string Name => _suiteContent.Name;
        public bool Preselected => _suiteContent.Preselected;
        public string ShortDescription => _suiteContent.ShortDescription;
        public string DownloadItemVersion => _suiteContent.DownloadItemVersion;
        public DateTime UpdateDate => _suiteContent.UpdateDate;
        public string PackageName => _suiteContent.PackageName;
        public string PackageVersion => _suiteContent.PackageVersion;

        public string Architecture => _suiteContent.Architecture;
        /// <summary>
        /// Only the first category is shown. The result is null when the category list is missing
        /// or empty.
        /// </summary>
        public string DisplayCategory => _suiteContent.Categories?.FirstOrDefault()?.Value;

        public List<StoreItemFeedViewModel> Feeds { get; }

        /// <summary>
        /// The bitness text is rebuilt by the helper on each read from the raw id/value list.
        /// </summary>
        public string DisplayBitness => DisplayBitnessHelper.FromStoreIdValues(_suiteContent.Bitnesses);
    }
}
