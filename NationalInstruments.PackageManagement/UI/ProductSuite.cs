/*
 * Base for a product suite, where subclasses supply its name, description, feed URL and products,
 * and implement feed registration and refresh steps. EvaluateSystemStateAsync runs the feed config
 * update and then the package list update, in that order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Core;

namespace NationalInstruments.PackageManagement.UI
{
	public abstract class ProductSuite : IProductSuite
	{
		#region Public

		public abstract string Name { get; }
		public abstract string Description { get; }
		public abstract string NIPkgUrl { get; }
		public abstract IReadOnlyList<IProduct> Products { get; }
		/// <summary>
		/// Exactly one product that supports express installation gives true; an empty list or
		/// several products give false.
		/// </summary>
		public bool ContainsSingleExpressInstallationProduct => Products.Count == 1 && Products[0].SupportsExpressInstallation;

		public virtual async Task EvaluateSystemStateAsync()
		{
			// Awaited first, so UpdatePackageLists starts only after the feed configs have been
			// updated.
			await UpdateFeedConfigs();
			await UpdatePackageLists();
		}

		/// <summary>
		/// Does nothing by default and completes at once.
		/// </summary>
		public virtual Task OnTransactionFinishedAsync(Dictionary<IProduct, TransactionType> productTransactions)
		{
			return Task.CompletedTask;
		}

		public virtual void PackageManagerModel_TransactionStarted(object sender, TransactionStartedEventArgs e)
		{
		}

		public virtual void PackageManagerModel_TransactionCompleted(object sender, NIPkgRequestCompletedEventArgs e)
		{
		}

		public abstract Task RegisterFeedsForSelectedProductsAsync(IProgress<string> progressReporter);

		public abstract Task UnregisterRegisteredFeedsAsync(IProgress<string> progressReporter);

		public event EventHandler ProductsUpdated;
		#endregion

		#region Protected

		protected void OnProductsUpdated()
		{
			// With no subscribers the null-conditional call does nothing.
			ProductsUpdated?.Invoke(this, EventArgs.Empty);
		}

		protected abstract Task UpdateFeedConfigs();

		protected abstract Task UpdatePackageLists();
		#endregion
	}
}
