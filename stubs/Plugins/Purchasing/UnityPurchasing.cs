// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid; only a test may make the next purchase succeed
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
		UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown,
	}

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool availableToPurchase { get; internal set; } = true;
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> m_Products = new List<Product>();
		public Product WithID(string id) { return m_Products.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IPurchasingModule { }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_Products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Answers on the next frame, as the store does
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener);
			foreach (var def in builder.m_Products)
				store.products.m_Products.Add(new Product { definition = def });
			// OnInitialized comes even when no products are defined, where Unity IAP calls
			// OnInitializeFailed with NoProductsAvailable when none can be bought.
			StandInStore.Post(() => listener.OnInitialized(store, store));
		}
	}

	// The store: every purchase fails as PurchasingUnavailable unless a test has called SetNextPurchaseResult
	public class StandInStore : IStoreController, IExtensionProvider
	{
		static PurchaseFailureReason? s_NextFailure = PurchaseFailureReason.PurchasingUnavailable;
		static readonly List<Action> s_Posted = new List<Action>();
		static Driver s_Driver;
		static int s_Transaction;
		readonly IStoreListener m_Listener;

		public ProductCollection products { get; } = new ProductCollection();

		internal StandInStore(IStoreListener listener) { m_Listener = listener; }

		// Test hook, for tests only: decides the next purchase alone; the one after fails again
		public static void SetNextPurchaseResult(bool i_Succeed, PurchaseFailureReason i_Failure = PurchaseFailureReason.PurchasingUnavailable)
		{
			s_NextFailure = i_Succeed ? (PurchaseFailureReason?)null : i_Failure;
		}

		public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

		public void InitiatePurchase(Product product)
		{
			var failure = product == null ? PurchaseFailureReason.ProductUnavailable : s_NextFailure;
			s_NextFailure = PurchaseFailureReason.PurchasingUnavailable;
			if (failure != null)
			{
				Post(() => m_Listener.OnPurchaseFailed(product, failure.Value));
				return;
			}
			product.transactionID = "StandInStore." + (++s_Transaction);
			// This receipt has no Payload field, unlike the Unity IAP receipt JSON, which carries
			// the store's own receipt there.
			product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + product.transactionID + "\"}";
			// The Complete or Pending answer is dropped here, so a Pending purchase is never
			// handed back, unlike Unity IAP, which gives it to ProcessPurchase again until
			// ConfirmPendingPurchase.
			Post(() => m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }));
		}

		public void ConfirmPendingPurchase(Product product)
		{
			if (product != null)
				product.receipt = null;
		}

		internal static void Post(Action action)
		{
			if (s_Driver == null)
			{
				s_Posted.Clear();
				var go = new GameObject("[StandInStore]");
				Object.DontDestroyOnLoad(go);
				s_Driver = go.AddComponent<Driver>();
			}
			s_Posted.Add(action);
		}

		class Driver : MonoBehaviour
		{
			void Update()
			{
				var actions = s_Posted.ToArray();
				s_Posted.Clear();
				foreach (var action in actions)
					action();
			}
		}
	}
}
