// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in. It initializes with the products asked for and answers every purchase unpaid (PaymentDeclined); only a test may set a purchase (TestStore, internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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
		void InitiatePurchase(Product product, string payload);
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IStoreConfiguration { }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }
	public interface IPurchasingModule { }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> m = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (var s in stores) m[s] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{ localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice; }
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }
	}

	public class Product
	{
		/// <summary>
		/// The metadata is built here with the id as title and no price or currency. In Unity it
		/// comes from the store.
		/// </summary>
		internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata("", definition.id, "", "", 0m); }
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// Always true in this stub. In Unity the store reports whether the product can be bought.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
	}

	public class ProductCollection
	{
		readonly List<Product> list;
		internal ProductCollection(List<Product> list) { this.list = list; }
		public Product[] all { get { return list.ToArray(); } }
		public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; private set; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder
	{
		/// <summary>
		/// Ignores the key, where Unity's Google Play configuration keeps it to check receipts.
		/// </summary>
		sealed class GoogleConfig : IGooglePlayConfiguration { public void SetPublicKey(string key) { } }
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
		/// <summary>
		/// Both modules are ignored here.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		/// <summary>
		/// Any configuration type other than IGooglePlayConfiguration gives default, that is null
		/// for an interface.
		/// </summary>
		public T Configure<T>() where T : IStoreConfiguration { return typeof(T) == typeof(IGooglePlayConfiguration) ? (T)(object)new GoogleConfig() : default(T); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = id;
			// Only the Google Play id is kept as storeSpecificId. Ids for other stores are
			// dropped.
			if (storeIDs != null) foreach (var kv in storeIDs) if (kv.Key == GooglePlay.Name) storeId = kv.Value;
			definitions.RemoveAll(d => d.id == id);
			definitions.Add(new ProductDefinition(id, storeId, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Initializes at once: the listener gets OnInitialized with the products asked for (or NoProductsAvailable when there are none).</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (listener == null) throw new ArgumentNullException("listener");
			if (builder == null || builder.definitions.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
			var store = new TestStore.Controller(listener, builder.definitions.Select(d => new Product(d)).ToList());
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>
	/// The store's side. A purchase is answered unpaid (OnPurchaseFailed with PaymentDeclined) unless a test
	/// has set one for the product with <see cref="SetPurchase"/>; then the listener gets ProcessPurchase with a
	/// receipt. Internal: only the test assembly may set a purchase.
	/// </summary>
	internal static class TestStore
	{
		static readonly Dictionary<string, string> granted = new Dictionary<string, string>();
		static int serial;

		/// <summary>Makes the next purchase of <paramref name="productId"/> succeed, with the given receipt or a Google Play shaped one.</summary>
		internal static void SetPurchase(string productId, string receipt = null) { lock (granted) granted[productId] = receipt; }
		internal static void ClearPurchases() { lock (granted) granted.Clear(); }

		internal sealed class Controller : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			readonly ProductCollection collection;
			internal Controller(IStoreListener listener, List<Product> list) { this.listener = listener; collection = new ProductCollection(list); }
			public ProductCollection products { get { return collection; } }
			/// <summary>
			/// Always gives default here, while Unity returns the extension for the active store.
			/// </summary>
			public T GetExtension<T>() where T : IStoreExtension { return default(T); }
			public void InitiatePurchase(Product product) { InitiatePurchase(product, null); }
			public void InitiatePurchase(Product product, string payload)
			{
				if (product == null) return;
				string receipt;
				bool paid;
				lock (granted) { paid = granted.TryGetValue(product.definition.id, out receipt); if (paid) granted.Remove(product.definition.id); }
				if (!paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
				string tid = "GPA.TEST-" + System.Threading.Interlocked.Increment(ref serial);
				product.transactionID = tid;
				product.receipt = receipt ?? GoogleReceipt(product, tid, payload);
				// The listener's result is ignored. Unity keeps a purchase answered Pending until
				// ConfirmPendingPurchase is called.
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
			/// <summary>
			/// Does nothing in this stub.
			/// </summary>
			public void ConfirmPendingPurchase(Product product) { }
		}

		static string Esc(string s) { return (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\""); }
		static string GoogleReceipt(Product p, string tid, string payload)
		{
			string json = "{\"orderId\":\"" + Esc(tid) + "\",\"productId\":\"" + Esc(p.definition.storeSpecificId) + "\",\"purchaseState\":0,\"developerPayload\":\"" + Esc(payload) + "\",\"purchaseToken\":\"" + Esc(tid) + "\"}";
			string inner = "{\"json\":\"" + Esc(json) + "\",\"signature\":\"\"}";
			return "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + Esc(tid) + "\",\"Payload\":\"" + Esc(inner) + "\"}";
		}
	}
}
