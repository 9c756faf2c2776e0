// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service. It answers unpaid: every purchase
// is declined and nothing is owned. Only a test's own call may turn on the paid switch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, UserCancelled, Unknown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }

		/// <summary>
		/// Always true in this stub; in Unity IAP it comes from the store's product metadata.
		/// </summary>
		public bool availableToPurchase => true;

		public override string ToString() => definition.id;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>The stand-in's paid switch: off, so the store answers unpaid. Only a test's own call sets it.</summary>
		public static bool paid;

		/// <summary>
		/// Calls OnInitialized at once, before returning, whereas Unity IAP initializes
		/// asynchronously and reports later.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Console.WriteLine("[Store] initialized");
			var store = new Store(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;

		public Store(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public ProductCollection products { get; }

		public void InitiatePurchase(Product product)
		{
			if (!UnityPurchasing.paid)
			{
				Console.WriteLine($"[Store] purchase of {product} declined");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			Console.WriteLine($"[Store] {product} purchased");
			// The returned Pending result is ignored here; Unity IAP would keep such a purchase
			// pending until it is confirmed.
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		public void InitiatePurchase(string productId) => InitiatePurchase(products.WithID(productId));

		public T GetExtension<T>() where T : IStoreExtension => (T) (object) this;

		public void RestoreTransactions(Action<bool> callback)
		{
			Console.WriteLine("[Store] restoring purchases");
			if (UnityPurchasing.paid)
				foreach (var product in products.all)
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			// Always reports success; with paid set, every configured product is replayed,
			// consumables included.
			callback(true);
		}
	}
}
