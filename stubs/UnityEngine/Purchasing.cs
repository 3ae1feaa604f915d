// Stand-in for Unity IAP (UnityEngine.Purchasing and UnityEngine.Purchasing.Security): a local store that lists the builder's products, answers every purchase unpaid unless a test switches it to approve, and a receipt validator with no key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// A purchase flows from UnityPurchasing.Initialize, which builds a StandInStore over the
	/// builder's definitions, to InitiatePurchase, which calls back into the listener; the store
	/// serves as its own controller and extension provider. Unlike Unity IAP, ProductType here has
	/// no Subscription value.
	/// </summary>
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		UserCancelled
	}

	public enum InitializationFailureReason
	{
	}

	public interface IStoreListener
	{
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static StandardPurchasingModule instance;

		// Unity IAP's own switch: when true the store approves purchases (fake store). Default false: purchases answer unpaid.
		// Only a test's own call sets it; nothing in the game or the host does.
		public bool useFakeStoreAlways { get; set; }

		private StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			if (instance == null)
			{
				instance = new StandardPurchasingModule();
			}
			return instance;
		}
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		// store name -> store-specific product id
		private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				this.ids[store] = id;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return this.ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		internal string SpecificIDForStore(string store, string defaultValue)
		{
			string id;
			if (this.ids.TryGetValue(store, out id))
			{
				return id;
			}
			return defaultValue;
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }

		public ProductMetadata(string priceString)
		{
			this.localizedPriceString = priceString;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; internal set; }
		/// <summary>
		/// Set to true for every product and never changed here, whereas Unity IAP takes it from
		/// the store's answer.
		/// </summary>
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }

		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
			this.availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		private readonly Product[] products;

		internal ProductCollection(Product[] products)
		{
			this.products = products;
		}

		public Product[] all
		{
			get { return this.products; }
		}

		public Product WithID(string id)
		{
			Product p = this.products.FirstOrDefault(x => x.definition.id == id);
			if (p == null)
			{
				p = this.products.FirstOrDefault(x => x.definition.storeSpecificId == id);
			}
			return p;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class ConfigurationBuilder
	{
		private readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		internal IPurchasingModule module { get; private set; }

		private ConfigurationBuilder(IPurchasingModule module)
		{
			this.module = module;
		}

		/// <summary>
		/// Keeps only the first module and ignores rest, unlike Unity IAP, which takes every module
		/// given.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder(first);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string store = CurrentStoreName();
			string specific = storeIDs == null ? id : storeIDs.SpecificIDForStore(store, id);
			this.definitions.RemoveAll(x => x.id == id);
			this.definitions.Add(new ProductDefinition(id, specific));
			return this;
		}

		internal List<ProductDefinition> Definitions()
		{
			return this.definitions;
		}

		internal static string CurrentStoreName()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				return AppleAppStore.Name;
			}
			return GooglePlay.Name;
		}
	}

	public static class UnityPurchasing
	{
		// Answers listener.OnInitialized at once with the builder's products (no prices known: localizedPriceString is empty).
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// The listener is called inside this call, before Initialize returns, whereas in Unity
			// IAP the callback comes later, once the store has answered.
			List<Product> list = new List<Product>();
			foreach (ProductDefinition def in builder.Definitions())
			{
				list.Add(new Product(def, new ProductMetadata(string.Empty)));
			}
			StandInStore store = new StandInStore(listener, builder.module, new ProductCollection(list.ToArray()));
			Debug.Log("UnityPurchasing.Initialize: " + list.Count + " products, store " + ConfigurationBuilder.CurrentStoreName());
			listener.OnInitialized(store, store);
		}
	}

	internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		private readonly IStoreListener listener;
		private readonly IPurchasingModule module;
		private readonly ProductCollection collection;

		internal StandInStore(IStoreListener listener, IPurchasingModule module, ProductCollection collection)
		{
			this.listener = listener;
			this.module = module;
			this.collection = collection;
		}

		public ProductCollection products
		{
			get { return this.collection; }
		}

		public void InitiatePurchase(Product product)
		{
			if (product == null)
			{
				Debug.Log("Purchase: no product given");
				return;
			}

			StandardPurchasingModule std = this.module as StandardPurchasingModule;
			bool approve = std != null && std.useFakeStoreAlways;

			if (!approve)
			{
				Debug.Log("Purchase: " + product.definition.id + " not paid (" + PurchaseFailureReason.UserCancelled + ")");
				this.listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
				return;
			}

			string transactionID = Guid.NewGuid().ToString("N");
			product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + transactionID + "\",\"Payload\":\"ThisIsFakeReceiptData\"}";
			Debug.Log("Purchase: " + product.definition.id + " approved by the fake store, transaction " + transactionID);
			PurchaseProcessingResult result = this.listener.ProcessPurchase(new PurchaseEventArgs(product));
			Debug.Log("Purchase: " + product.definition.id + " processed: " + result);
		}

		public T GetExtension<T>()
		{
			if (this is T)
			{
				return (T)(object)this;
			}
			return default(T);
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			// Calls back with true at once and never calls ProcessPurchase, whereas on Apple
			// platforms Unity IAP first delivers each restored purchase through ProcessPurchase.
			Debug.Log("RestoreTransactions: nothing to restore");
			if (callback != null)
			{
				callback(true);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message)
		{
		}
	}

	// Refuses every receipt: the stand-in holds no key and verifies no signature.
	public class CrossPlatformValidator
	{
		private readonly byte[] googlePublicKey;
		private readonly byte[] appleRootCert;
		private readonly string appBundleId;

		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
			this.googlePublicKey = googlePublicKey;
			this.appleRootCert = appleRootCert;
			this.appBundleId = appBundleId;
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			if (string.IsNullOrEmpty(unityIAPReceipt))
			{
				throw new IAPSecurityException("Receipt is empty");
			}
			if (this.googlePublicKey == null || this.googlePublicKey.Length == 0 || this.appleRootCert == null || this.appleRootCert.Length == 0)
			{
				throw new IAPSecurityException("No store key to validate the receipt for " + this.appBundleId);
			}
			throw new IAPSecurityException("Receipt signature cannot be verified for " + this.appBundleId);
		}
	}

	// Generated by Unity IAP's obfuscator from the Google Play public key; the stand-in holds no key.
	public class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	// Generated by Unity IAP's obfuscator from Apple's root certificate; the stand-in holds no key.
	public class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}
