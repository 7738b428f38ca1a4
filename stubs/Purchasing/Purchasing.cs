// Stand-in for Unity IAP (billing). The store answers unpaid: every purchase fails, unless a
// test's own call to Store.ApproveNextPurchase() lets the next one through. Restoring answers false.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IStoreController { void InitiatePurchase(string productId); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IPurchasingModule { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> products = new List<string>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = builder.products };
			// This stub calls OnInitialized at once, inside Initialize; Unity IAP initializes
			// asynchronously and answers later.
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>The store itself: a controller and its extensions.</summary>
	public class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		static bool approveNext;
		internal IStoreListener listener;
		internal List<string> products;

		/// <summary>For a test's own call only: the next purchase is paid.</summary>
		public static void ApproveNextPurchase() => approveNext = true;

		internal static void Reset() => approveNext = false;

		public void InitiatePurchase(string productId)
		{
			var product = new Product { definition = new ProductDefinition { id = productId } };
			if (approveNext && products.Contains(productId))
			{
				approveNext = false;
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
			else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

		/// <summary>
		/// This stub always reports false; a real store reports whether the restore succeeded.
		/// </summary>
		public void RestoreTransactions(Action<bool> callback) => callback(false);
	}
}
