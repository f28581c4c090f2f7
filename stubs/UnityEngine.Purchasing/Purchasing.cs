// Stand-in for the Unity in-app purchasing store (billing; not rebuilt). Initialize hands the
// listener a store with the added products. A purchase answers unpaid unless a test's own call
// sets StandInStore.approvePurchases; restoring finds nothing to restore.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product> ();

		public Product WithID (string id)
		{
			return all.Find (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions (Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T> () where T : IStoreExtension;
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	// A product's id in each store: { id, storeName }.
	public class IDs : Dictionary<string, string>
	{
		public new void Add (string id, string store)
		{
			this [store] = id;
		}
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance ()
		{
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module)
		{
			return new ConfigurationBuilder ();
		}

		// The store of this platform picks its own id for the product, when one is given.
		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs = null)
		{
			bool apple = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
			string storeSpecificId = id;
			storeIDs?.TryGetValue (apple ? AppleAppStore.Name : GooglePlay.Name, out storeSpecificId);
			ProductDefinition definition = new ProductDefinition { id = id, storeSpecificId = storeSpecificId ?? id };
			// Every product is always available here, whereas the Unity store sets this from what
			// the store actually offers.
			products.all.Add (new Product { definition = definition, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized runs before Initialize returns, whereas Unity's library reports
			// initialization later. Code that runs after the call therefore sees a store that is
			// already initialized.
			StandInStore store = new StandInStore { listener = listener, products = builder.products };
			listener.OnInitialized (store, store);
		}
	}

	public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		public static bool approvePurchases;
		internal IStoreListener listener;

		public ProductCollection products { get; internal set; }

		public void InitiatePurchase (Product product)
		{
			if (approvePurchases) {
				listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
			} else {
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public T GetExtension<T> () where T : IStoreExtension
		{
			return (T)(object)this;
		}

		public void RestoreTransactions (Action<bool> callback)
		{
			callback (true);
		}
	}
}
