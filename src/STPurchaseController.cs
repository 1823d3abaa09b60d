/*
 * Buys orb packs through Unity IAP and grants them only after the server validates the receipt.
 * Awake registers the orb shop products and starts store setup, and OnInitialized or
 * OnInitializeFailed records the outcome. OnPurchaseClicked stores one-shot success and failure
 * callbacks and starts the purchase. The store then calls ProcessPurchase, which records the
 * product by transaction id in _pendingProductList, returns Pending and runs OnBuySuccess, which
 * posts the receipt to Slack and sends it to the server. When the server reply matches a pending
 * entry, ConfirmPendingPurchase finishes the transaction with the store, and the orbs are then
 * added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;

public class STPurchaseController : MonoBehaviour,IStoreListener
{
	/// <summary>
	/// Store name registered next to AppleAppStore and GooglePlay for every product id.
	/// </summary>
	private static readonly string UNITY_EDITOR_NAME = "dummyStoreName";

	[SerializeField]
	STOrbShopTabMenuView _orbShopTabMenu;

	public delegate void SuccessEvent (Product product);
	public delegate void FailureEvent (Product product, PurchaseFailureReason reason);

	/// <summary>
	/// Starts as NotInitialization, the enum's zero value.
	/// </summary>
	private InitializeState _initPurchaseState;

	private IStoreController _controller;
	private IExtensionProvider _extension;

	/// <summary>
	/// Set for a single purchase; ProcessPurchase and OnPurchaseFailed call them only while both
	/// are set, and then clear them.
	/// </summary>
	private SuccessEvent OnPurchaseSuccessResult;
	private FailureEvent OnPurchaseFailureResult;
	/// <summary>
	/// Maps transaction id to product; entries are added in ProcessPurchase and removed once
	/// ConfirmPendingPurchase succeeds.
	/// </summary>
	private Dictionary<string, Product> _pendingProductList = new Dictionary<string, Product>();

	private void Awake ()
	{
		if (_controller == null)
		{
			InitializePurchasing ();
		}
	}

	private void InitializePurchasing ()
	{
		// Every state except Successful, including Failure, leads to a new setup attempt.
		if (_initPurchaseState == InitializeState.Successful)
		{
			return;
		}

		// When offline, the method returns without changing the state, so it stays at its previous
		// value.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return;
		}

		_initPurchaseState = InitializeState.Initializing;

		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		AddProduct (builder, ProductType.Consumable, STModelManager<STShopMaster>.instance.GetOrbShopList ());
		// Setup runs asynchronously; the result arrives in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	private void AddProduct (ConfigurationBuilder builder, ProductType productType, List<STOrbShop> products)
	{
		if (products == null)
		{
			return;
		}

		int count = products.Count;
		if (count <= 0)
		{
			return;
		}

		foreach (var product in products)
		{
			var id = new IDs ();
			// The same bundle id is used as the product id on all three stores; an empty bundleId
			// is still added, but with no store ids.
			if (!string.IsNullOrEmpty (product.bundleId))
			{
				id.Add (product.bundleId, new string[] { UNITY_EDITOR_NAME });
				id.Add (product.bundleId, new string[] { "AppleAppStore" });
				id.Add (product.bundleId, new string[] { "GooglePlay" });
			}
			builder.AddProduct (product.bundleId, productType, id);
		}
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extension)
	{
		_controller = controller;
		_extension = extension;
		_initPurchaseState = InitializeState.Successful;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		_initPurchaseState = InitializeState.Failure;
	}

	public void OnPurchaseClicked (string productId)
	{

		// The saved username is the developer payload; the result is only logged.
		BuyFailureReason result = BuyProductID (productId, PlayerPrefs.GetString(NetworkConstants.USERNAME), OnBuySuccess, OnBuyFailed);
		Debug.Log ("----- check result : " + result);
	}

	private BuyFailureReason BuyProductID (string productId, string developerPayload, SuccessEvent successResult, FailureEvent failureEvent)
	{
		if (successResult == null || failureEvent == null)
		{
			return BuyFailureReason.NotReceiveMessage;
		}

		// NotInitialization returns Unknown, Failure returns NotInitialization, and Initializing
		// turns the purchase buttons back on; only Successful goes on to the purchase.
		switch (_initPurchaseState)
		{
			case InitializeState.NotInitialization:
				return BuyFailureReason.Unknown;

			case InitializeState.Failure:
				return BuyFailureReason.NotInitialization;

			case InitializeState.Initializing:
				_orbShopTabMenu.TurnOnPurchaseButtons ();
				return BuyFailureReason.Initializing;
		}

		try
		{
			if (!(HasNetworkConnection ()))
			{
				return BuyFailureReason.NetworkUnavailable;
			}

			var Product = _controller.products.WithID (productId);
			if (Product == null || !Product.availableToPurchase)
			{
				return BuyFailureReason.UnknownItem;
			}

			// The callbacks are stored before InitiatePurchase so that the store's answer can find
			// them.
			OnPurchaseSuccessResult = successResult;
			OnPurchaseFailureResult = failureEvent;

			if (Application.platform == RuntimePlatform.Android)
			{
				if (developerPayload == null)
				{
					// An abandoned purchase clears the callbacks so that later store events are
					// not passed on.
					OnPurchaseSuccessResult = null;
					OnPurchaseFailureResult = null;
					return BuyFailureReason.NotReceiveMessage;
				}

				_controller.InitiatePurchase (Product, developerPayload);
			}else{
				_controller.InitiatePurchase (Product);
			}

			// None means the purchase has started, not that it has finished.
			return BuyFailureReason.None;


		} catch (Exception e)
		{
			Debug.LogError ("Exception : " + e);
			OnPurchaseSuccessResult = null;
			OnPurchaseFailureResult = null;
			return BuyFailureReason.Unknown;
		}
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		string productId = args.purchasedProduct.definition.id;
		Product product = args.purchasedProduct;
		// The product is recorded before the callback check, so a purchase with a receipt is kept
		// even when no callbacks are set.
		UpdatePendingProduct (product.transactionID, product, PurchaseProcessingResult.Pending);

		// Pending leaves the transaction open with the store until ConfirmPendingPurchase is
		// called.
		PurchaseProcessingResult purchaseProcessingResult = PurchaseProcessingResult.Pending;

		if (OnPurchaseSuccessResult == null ||	OnPurchaseFailureResult == null)
		{
			return purchaseProcessingResult;
		}

		Debug.Log ("ProcessPurchase: PASS. Product : " + args.purchasedProduct.definition.id);

		if (productId == null)
		{
			OnPurchaseFailureResult (product, PurchaseFailureReason.ProductUnavailable);
			OnPurchaseSuccessResult = null;
			OnPurchaseFailureResult = null;
			return purchaseProcessingResult;
		}

		try
		{
			OnPurchaseSuccessResult (product);

		} catch (Exception e)
		{
			Debug.Log ("check exception : " + e);
			OnPurchaseFailureResult (product, PurchaseFailureReason.Unknown);
			// If the success callback throws, the failure callback runs and Complete closes the
			// transaction with the store.
			return PurchaseProcessingResult.Complete;
		}

		OnPurchaseSuccessResult = null;
		OnPurchaseFailureResult = null;

		return purchaseProcessingResult;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		if (OnPurchaseFailureResult != null)
		{
			Debug.Log ("OnPurchaseFailed: FAIL. Product : " + product.definition.storeSpecificId + " / PurchaseFailureReason : " + failureReason);

			OnPurchaseFailureResult (product, failureReason);
		}

		OnPurchaseSuccessResult = null;
		OnPurchaseFailureResult = null;
	}

	enum InitializeState
	{
		NotInitialization,
		Initializing,
		Successful,
		Failure,
	}

	public enum BuyFailureReason
	{
		None,
		NotInitialization,
		Initializing,
		UnknownItem,
		NotReceiveMessage,
		NetworkUnavailable,
		NotSupported,
		Unknown
	}

	/// <summary>
	/// Only products with a receipt are tracked. For Pending, any existing entry is removed first,
	/// because Dictionary.Add throws on a duplicate key.
	/// </summary>
	void UpdatePendingProduct (string transactionId, Product product, PurchaseProcessingResult result)
	{
		if (!product.hasReceipt)
		{
			return;
		}

		if (result == PurchaseProcessingResult.Pending)
		{
			if (_pendingProductList.ContainsKey (transactionId))
			{
				_pendingProductList.Remove (transactionId);
			}
			_pendingProductList.Add (transactionId, product);

		} else if (result == PurchaseProcessingResult.Complete)
		{
			if (_pendingProductList.ContainsKey (transactionId))
			{
				_pendingProductList.Remove (transactionId);
			}
		}
	}

	/// <summary>
	/// This is the success callback stored by OnPurchaseClicked; it runs from ProcessPurchase.
	/// </summary>
	void OnBuySuccess (Product product)
	{
		// - 購入レシート的なものをSlackに送る
		//　 demoServer的なものを挟むとリプレイ攻撃できてダメっぽい
		NoticeReceiptToSalck (product.receipt);

		// - NW処理に移行する
		SendReceipt (product);
	}

	void OnBuyFailed (Product product, PurchaseFailureReason error)
	{
		Debug.Log ("check receipt\t\t\t: " + product.receipt);
		Debug.Log ("check PurchaseFailureReason\t: " + error);

		ShowErrorDialog();
	}

	void SendReceipt (Product product)
	{
		CLHttpRequest request = IAPConnector.PurchaseRequest(
			product,
			OnPurchaseRequestSuccess,
			OnPurchaseRequestError);
		request.send ();
	}

	void OnPurchaseRequestSuccess (LitJson.JsonData jd)
	{
		// The server reply must hold is_valid as a bool and transaction_id and product_id as
		// strings, or the casts fail.
		bool isValid = (bool)jd[ "is_valid"];
		string transactionId = (string)jd[ "transaction_id"];
		string productId  = (string)jd[ "product_id"];

		// -  productId が不正のケース（IDフェイクとか）を考えて
		// 渡したはずのIDかどうか確認する
		Product pendingProduct;
		// The transaction must still be pending, which means ProcessPurchase saw it with a receipt
		// and it has not yet been confirmed.
		if (transactionId == null || !_pendingProductList.TryGetValue (transactionId, out pendingProduct))
		{
			ShowErrorDialog ("LOCALIZATION_ERROR", "LOCALIZATION_IAP_FAIL_GETITEM");
			return;
		}
		string originalId = pendingProduct.definition.id;
		// The product id the server returns must match the one recorded for that transaction.
		if(productId != originalId){
			ShowErrorDialog ();
			return;
		}

		bool receiptResult = ReceiptValidationResult (isValid, transactionId);
		if (!receiptResult)
		{
			ShowErrorDialog ();
			return;
		}else{
			var shopOrb = STModelManager<STShopMaster>.instance.FindOrbShopByBundleId (originalId);
			// Adds the orb pack's count via AddItemCount with 0 as the item argument.
			STModelManager<STItemManager>.instance.AddItemCount (0,shopOrb.count);
			_orbShopTabMenu.TurnOnPurchaseButtons ();

			CLDialogController.Instance.ShowOkDialog ("LOCALIZATION_COMPLETE", "LOCALIZATION_IAP_SUCCESS_PURCHASE");
		}
	}

	bool ReceiptValidationResult (bool isValid, string transactionId)
	{
		if (!isValid)
		{
			ShowErrorDialog("LOCALIZATION_ERROR", "LOCALIZATION_IAP_FAIL_VALIDATION");
			return false;
		}

		// This is checked again here, even though OnPurchaseRequestSuccess has already looked up
		// the entry.
		if (!(_pendingProductList.ContainsKey (transactionId)))
		{
			ShowErrorDialog ("LOCALIZATION_ERROR", "LOCALIZATION_IAP_FAIL_GETITEM");
			return false;
		}

		var product = _pendingProductList [transactionId];

		var result = ConfirmPendingPurchase (product);
		if (!result)
		{
			ShowErrorDialog ();
			return false;
		}

		return true;
	}

	public bool ConfirmPendingPurchase (Product product)
	{
		// When the store is not set up or the device is offline, nothing is confirmed and the
		// entry stays in _pendingProductList.
		if (_initPurchaseState != InitializeState.Successful)
		{
			return false;
		}

		if (!HasNetworkConnection())
		{
			return false;
		}

		_controller.ConfirmPendingPurchase (product);
		UpdatePendingProduct (product.transactionID, product, PurchaseProcessingResult.Complete);
		return true;
	}

	void OnPurchaseRequestError (BestHTTP.HTTPRequest request,BestHTTP.HTTPResponse response)
	{
		ShowErrorDialog ("LOCALIZATION_ERROR","LOCALAZATION_CONNECTION_ERROR");
	}

	static bool HasNetworkConnection ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Builds a code-block message with the host label, username, device OS and raw receipt, then
	/// posts it through a coroutine without callbacks.
	/// </summary>
	private void NoticeReceiptToSalck(string receipt){
		string host;
		// The label is Production only when HOST_NAME equals the production host name.
		if (NetworkConstants.HOST_NAME == NetworkConstants.PRODUCTION_HOST_NAME) {
			host = "Production";
		} else {
			host = "Development";
		}
		StringBuilder sb = new StringBuilder( );
		sb.AppendLine("```");
		sb.AppendLine ("■HOST").AppendLine (host);
		sb.AppendLine ();
		sb.AppendLine ("■usename").AppendLine( PlayerPrefs.GetString (NetworkConstants.USERNAME));
		sb.AppendLine ();
		sb.AppendLine ("■デバイス").AppendLine (DataUtility.GetDeviceOS() );
		sb.AppendLine ();
		sb.AppendLine ("■レシート").AppendLine(receipt );
		sb.AppendLine ("```");
		var postMessageData = new Slack.PostMessageData
		{
			channel = "#stellights-purchase",
			text = sb.ToString(),
			username = "【"+host+"】購入レシートが送られてきたよ！"
		};
		var request = Slack.SlackAPI.PostMessage(postMessageData,null,null);
		StartCoroutine (request);
	}

	/// <summary>
	/// Every error dialog also turns the purchase buttons back on, so the shop can be used again.
	/// </summary>
	private void ShowErrorDialog(string title = "LOCALIZATION_ERROR", string message = "LOCALIZATION_IAP_FAIL_PURCHASE"){
		_orbShopTabMenu.TurnOnPurchaseButtons ();
		CLDialogController.Instance.ShowOkDialog (title,message);
	}

}
