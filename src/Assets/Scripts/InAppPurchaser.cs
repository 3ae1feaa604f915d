using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

public class InAppPurchaser : MonoBehaviour, IStoreListener {
	private static IStoreController storeController = null;
	private static IExtensionProvider extensionProvider;

	public const string gs_marny_1 = "gs_marny_1";
	public const string gs_marny_2 = "gs_marny_2";
	public const string gs_marny_3 = "gs_marny_3";
	public const string gs_marny_4 = "gs_marny_4";
	public const string gs_marny_5 = "gs_marny_5";
	public const string gs_marny_6 = "gs_marny_6";
	public const string gs_gold_1 = "gs_gold_1";
	public const string gs_gold_2 = "gs_gold_2";
	public const string gs_gold_3 = "gs_gold_3";
	public const string gs_gold_4 = "gs_gold_4";
	public const string gs_gold_5 = "gs_gold_5";
	public const string gs_gold_6 = "gs_gold_6";
	public const string gs_set_1 = "gs_set_1";
	public const string gs_set_2 = "gs_set_2";
	public const string gs_set_3 = "gs_set_3";
	public const string gs_no_ads = "gs_no_ads";

	public Dictionary<string, string> _productInfo;

	public static InAppPurchaser instance;

	void Awake() {
		instance = this;


	}

	void Start() {
	}

	private bool IsInitialized() {
		// Only say we are initialized if both the Purchasing references are set.
		return storeController != null && extensionProvider != null;
	}


	// Initializes the Unity Purchasing utility - see Unity Documentation on Initializing to learn more.
	public void InitializePurchasing() {
		// If we have already connected to Purchasing ...
		if (IsInitialized()) {
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);

		_productInfo = new Dictionary<string, string>();
		_productInfo.Add(gs_marny_1, string.Empty); _productInfo.Add(gs_marny_2, string.Empty); _productInfo.Add(gs_marny_3, string.Empty); _productInfo.Add(gs_marny_4, string.Empty); _productInfo.Add(gs_marny_5, string.Empty); _productInfo.Add(gs_marny_6, string.Empty); _productInfo.Add(gs_gold_1, string.Empty); _productInfo.Add(gs_gold_2, string.Empty); _productInfo.Add(gs_gold_3, string.Empty); _productInfo.Add(gs_gold_4, string.Empty); _productInfo.Add(gs_gold_5, string.Empty); _productInfo.Add(gs_gold_6, string.Empty); _productInfo.Add(gs_set_1, string.Empty); _productInfo.Add(gs_set_2, string.Empty); _productInfo.Add(gs_set_3, string.Empty);

		foreach (KeyValuePair<string, string> pair in _productInfo) {
			builder.AddProduct(pair.Key, ProductType.Consumable, new IDs {
				{ pair.Key, AppleAppStore.Name},
				{ pair.Key, GooglePlay.Name }
			});
		}

		builder.AddProduct(gs_no_ads, ProductType.NonConsumable, new IDs {
			{ gs_no_ads, AppleAppStore.Name},
			{ gs_no_ads, GooglePlay.Name }
		});
		_productInfo.Add(gs_no_ads, string.Empty);

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}
	
	public string GetPrice(DataType.StoreInfo info) {
		string ret = info.price.ToCommaString();

		switch (info.id) {
			case 1: ret = _productInfo[gs_marny_1]; break; case 2: ret = _productInfo[gs_marny_2]; break; case 3: ret = _productInfo[gs_marny_3]; break; case 4: ret = _productInfo[gs_marny_4]; break; case 5: ret = _productInfo[gs_marny_5]; break; case 6: ret = _productInfo[gs_marny_6]; break;
			case 7: ret = _productInfo[gs_gold_1]; break; case 8: ret = _productInfo[gs_gold_2]; break; case 9: ret = _productInfo[gs_gold_3]; break; case 10: ret = _productInfo[gs_gold_4]; break; case 11: ret = _productInfo[gs_gold_5]; break; case 12: ret = _productInfo[gs_gold_6]; break;
			case 24: ret = _productInfo[gs_set_1]; break; case 25: ret = _productInfo[gs_set_2]; break; case 26: ret = _productInfo[gs_set_3]; break;
			case 27: ret = _productInfo[gs_no_ads]; break;
		}

		return ret;
	}

	public void Buy(DataType.StoreInfo info) {
		switch (info.id) {
			case 1: BuyProductID(gs_marny_1); break; case 2: BuyProductID(gs_marny_2); break; case 3: BuyProductID(gs_marny_3); break; case 4: BuyProductID(gs_marny_4); break; case 5: BuyProductID(gs_marny_5); break; case 6: BuyProductID(gs_marny_6); break; 
			case 7: BuyProductID(gs_gold_1); break; case 8: BuyProductID(gs_gold_2); break; case 9: BuyProductID(gs_gold_3); break; case 10: BuyProductID(gs_gold_4); break; case 11: BuyProductID(gs_gold_5); break; case 12: BuyProductID(gs_gold_6); break;
			case 24: BuyProductID(gs_set_1); break; case 25: BuyProductID(gs_set_2); break; case 26: BuyProductID(gs_set_3); break;
			case 27: BuyProductID(gs_no_ads); break;
		}
	}


	// PUBLIC OBJECTS

	// General product purchase function.  Attach to new purchase methods.
	// NOTE: Make sure you add any non-consumables back in your restore function.
	public void BuyProductID(string productId) {
		// If Purchasing has been initialized ...
		try {
			if (IsInitialized()) {
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = storeController.products.WithID(productId);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase) {
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase 
																												// or OnPurchaseFailed asynchronously.
					storeController.InitiatePurchase(product);
				}
				else {
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			// Otherwise ...
			else {
				// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
				// retrying initiailization.
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}
		catch (System.Exception e) {
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchase() {
		// If Purchasing has not yet been set up ...
		if (!IsInitialized()) {
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer) {
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = extensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else {
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	// --- IStoreListener

	public void OnInitialized(IStoreController sc, IExtensionProvider ep) {
		// Purchasing has succeeded initializing. 
		Debug.Log("OnInitialized : PASS");

		// Overall Purchasing system, configured with products for this application.
		storeController = sc;
		// Store specific subsystem, for accessing device-specific store features.
		extensionProvider = ep;

		foreach (var pd in storeController.products.all) {
			if (_productInfo.ContainsKey(pd.definition.id)) {
				_productInfo[pd.definition.id] = pd.metadata.localizedPriceString;
			}
		}
	}


	public void OnInitializeFailed(InitializationFailureReason reason) {
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

		bool validPurchase = true; // Presume valid for platforms with no R.V.

#if !UNITY_EDITOR
	// Unity IAP's validation logic is only included on these platforms.
	var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
	try {
		// On Google Play, result has a single product ID.
		// On Apple stores, receipts contain multiple products.
		var result = validator.Validate(args.purchasedProduct.receipt);
		// For informational purposes, we list the receipt(s)
		Debug.Log("Receipt is valid. Contents:");
		foreach (IPurchaseReceipt productReceipt in result) {
			Debug.Log(productReceipt.productID);
			Debug.Log(productReceipt.purchaseDate);
			Debug.Log(productReceipt.transactionID);
		}
	}
	catch (IAPSecurityException) {
		Debug.Log("Invalid receipt, not unlocking content");
		validPurchase = false;
	}

#endif
		if (validPurchase) {
			DataType.StoreInfo info = null;
			switch (args.purchasedProduct.definition.id) {
				case gs_marny_1: info = DataMgr.instance._storeData.Find(x => x.id == 1); break;
				case gs_marny_2: info = DataMgr.instance._storeData.Find(x => x.id == 2); break;
				case gs_marny_3: info = DataMgr.instance._storeData.Find(x => x.id == 3); break;
				case gs_marny_4: info = DataMgr.instance._storeData.Find(x => x.id == 4); break;
				case gs_marny_5: info = DataMgr.instance._storeData.Find(x => x.id == 5); break;
				case gs_marny_6: info = DataMgr.instance._storeData.Find(x => x.id == 6); break;
				case gs_gold_1: info = DataMgr.instance._storeData.Find(x => x.id == 7); break;
				case gs_gold_2: info = DataMgr.instance._storeData.Find(x => x.id == 8); break;
				case gs_gold_3: info = DataMgr.instance._storeData.Find(x => x.id == 9); break;
				case gs_gold_4: info = DataMgr.instance._storeData.Find(x => x.id == 10); break;
				case gs_gold_5: info = DataMgr.instance._storeData.Find(x => x.id == 11); break;
				case gs_gold_6: info = DataMgr.instance._storeData.Find(x => x.id == 12); break;
				case gs_set_1: info = DataMgr.instance._storeData.Find(x => x.id == 24); break;
				case gs_set_2: info = DataMgr.instance._storeData.Find(x => x.id == 25); break;
				case gs_set_3: info = DataMgr.instance._storeData.Find(x => x.id == 26); break;
				case gs_no_ads: info = DataMgr.instance._storeData.Find(x => x.id == 27); break;
			}

			if (info != null) {
				GameMgr.instance.BuyGoods(info, 1, true);
			}
		}

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
