/*
 * Wraps Unity IAP for one non-consumable product as a persistent singleton that also serves as the
 * store's IStoreListener. Awake keeps the first instance and starts asynchronous store
 * initialisation, and OnInitialized or OnInitializeFailed records the result in
 * _initPurchaseState. A purchase runs through CreateBillingInductionAlert, BuyNonConsumable and
 * BuyProductID to the store's ProcessPurchase, which keeps the transaction pending in
 * _pendingProduct and calls BuySuccess; the server reply in OnPurchaseRequestSuccess confirms the
 * pending purchase and sets the user's ads-hide flag. When the store already holds a receipt but
 * local user data lacks the flag, a restore flow sends a restore-log request instead.
 * OnPurchaseFinished is the caller's completion action, handed to the alert that ends a flow.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using BestHTTP;

using UnityEngine.Purchasing;

/// <summary>
/// In-app purchase manager.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Google Play public key
    /// </summary>
    private const string ANDROID_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// 商品の種類
    /// </summary>
    private static string kProductIDConsumable = "consumable";
    private static string kProductIDNonConsumable = "nonconsumable";
    private static string kProductIDSubscription = "subscription";

    public static IAPManager s_instance;
    private IStoreController m_storeController;
    private IExtensionProvider m_extensionProvider;
    /// <summary>
    /// Products left Pending by ProcessPurchase, keyed by transaction id, until server validation
    /// or restoration confirms them; the dictionary is created in InitializePurchasing.
    /// </summary>
    private Dictionary<string, Product> _pendingProduct;
    /// <summary>
    /// Remembers initialisation progress so BuyProductID can tell whether the store is still
    /// starting or never became ready.
    /// </summary>
    private InitializeState _initPurchaseState;

    /// <summary>
    /// Per-request result delegates: BuyProductID sets them, and they are cleared after one
    /// ProcessPurchase or OnPurchaseFailed, so a later store callback without a new request finds
    /// them null.
    /// </summary>
    private SuccessEvent OnPurchaseSuccessResult;
    private FailureEvent OnPurchaseFailureResult;
    /// <summary>
    /// Completion action for the alert flows; most end paths pass it to their last alert and then
    /// null it, so it goes to one alert only.
    /// </summary>
    private Action OnPurchaseFinished;

    /// <summary>
    /// None only means the purchase was handed to the store; the actual outcome arrives later
    /// through the delegates.
    /// </summary>
    public enum BuyFailureReason {
        None,					// 失敗なし
        NotInitialization,		// Storeが初期化されていない
        Initializing,			// 初期化中
        UnknownItem,			// 購入可能な商品に無い商品ID
        NotReceiveMessage,		// 引数（OnSuccess,OnFailure）がnullだった
        NetworkUnavailable,		// ネットワークに接続していない
        NotSupported,			// サポートされていない
        Unknown,				// 不明
    }

    public delegate void SuccessEvent(Product product);
    public delegate void FailureEvent(Product product, PurchaseFailureReason reason);

    private enum InitializeState {
        NotInitialization = 0,		// Storeの初期化完了チェックしていない時
        Initializing,				// Storeの初期化完了チェック中
        Successful,					// Storeの初期化完了チェック成功時
        Failure,					// Storeの初期化完了チェック失敗時
    }

    /// <summary>
    /// 起動時に呼ばれるメソッド
    /// </summary>
    void Awake()
    {
        // The first instance becomes the singleton and survives scene loads; any later copy
        // destroys its own GameObject and returns before touching the store.
        if (s_instance == null)
        {
            s_instance = this;
            s_instance._initPurchaseState = InitializeState.NotInitialization;

            // Dont Destroy.
            GameObject.DontDestroyOnLoad(gameObject);
        }

        if (s_instance != this)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        // Only the surviving instance reaches this check and starts store initialisation.
        if (m_storeController == null)
        {
            InitializePurchasing();
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void InitializePurchasing()
    {

        if (IsInitialized())
        {
            return;
        }

        // ネットワーク接続してるかチェック
        if (!HasNetworkConnection()) {
            _initPurchaseState = InitializeState.Failure;
        }

        // Stays Initializing until OnInitialized or OnInitializeFailed replaces it.
        _initPurchaseState = InitializeState.Initializing;
        _pendingProduct = new Dictionary<string, Product>();

        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(ANDROID_PUBLIC_KEY);

        // The single registered product, with the same id on both the Apple App Store and Google
        // Play; ProcessPurchase and IsExistPayedReceipt look it up by this id.
        builder.AddProduct(
            "com.belmelix.stellightmusicgame.adshide",
            ProductType.NonConsumable,
            new IDs {
                { "com.belmelix.stellightmusicgame.adshide", AppleAppStore.Name },
                { "com.belmelix.stellightmusicgame.adshide", GooglePlay.Name }
            });

        // Asynchronous: this object, as IStoreListener, later receives OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Storeの初期化が完了しているかどうか
    /// </summary>
    private bool IsInitialized()
    {
        // Both references are set together only in OnInitialized, which makes this the readiness
        // test used before store calls.
        return m_storeController != null && m_extensionProvider != null;
    }

    /// <summary>
    /// UnityPurchasingの初期化に成功したときのコールバック関数
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_storeController = controller;
        m_extensionProvider = extensions;
        _initPurchaseState = InitializeState.Successful;

        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            // Only products the store marks purchasable are logged, with their metadata and
            // receipt joined by " - ".
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.transactionID,
                        item.receipt
                    }));
            }
        }
    }

    /// <summary>
    /// UnityPurchasingの初期化に失敗した場合のコールバック関数
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        _initPurchaseState = InitializeState.Failure;
    }

	/// <summary>
	/// コンフリクト解消のためのメソッド System.Action
	/// </summary>
    public void BuyNonConsumable(string productId, SuccessEvent successResult, FailureEvent failureEvent) {
        // No developer payload is passed and the returned reason is discarded, so on Android this
        // overload ends at NotReceiveMessage without showing an alert.
        BuyProductID(productId, null, successResult, failureEvent);
    }

    public void BuyNonConsumable(string productId, string developerPayload, SuccessEvent successResult, FailureEvent failureEvent) {
        BuyFailureReason reason = BuyProductID(productId, developerPayload, successResult, failureEvent);
        // Any reason other than None shows the connection-error alert with the finished action and
        // then clears the action, so it is not handed to a second alert.
        if (reason != BuyFailureReason.None) {
            AlertController.CreateConsentAlert ( Localization.Get("LOCALAZATION_CONNECTION_ERROR") , OnPurchaseFinished, true);
            OnPurchaseFinished = null;
        }
    }

    /// <summary>
    /// 商品idで購入メソッドを呼ぶ
    /// </summary>
    /// <param name="productId">購入するアイテムを識別するID</param>
    public BuyFailureReason BuyProductID(string productId, string developerPayload, SuccessEvent successResult, FailureEvent failureEvent) {

        // Both delegates are required up front; nothing is stored when either is missing.
        if (successResult == null || failureEvent == null) {
            return BuyFailureReason.NotReceiveMessage;
        }

        try {
            // Storeの初期化が済んでるか確認する
            if (!IsInitialized()) {
                BuyFailureReason reason = BuyFailureReason.Unknown;

                // For a store that is not ready, NotInitialization and Failure map to
                // NotInitialization, Initializing maps to Initializing, and any other state stays
                // Unknown.
                switch (_initPurchaseState) {
                    case InitializeState.NotInitialization:
                    case InitializeState.Failure:
                        reason = BuyFailureReason.NotInitialization;
                        break;
                    case InitializeState.Initializing:
                        reason = BuyFailureReason.Initializing;
                        break;
                }
                return reason;
            }

            // 購入対象のProduct(商品)
            Product product = m_storeController.products.WithID(productId);

            // 購入が可能な商品かチェックする
            if (product == null || !product.availableToPurchase) {
                // WithID returns null for an id not registered in InitializePurchasing.
                return BuyFailureReason.UnknownItem;
            }

            // ネットワーク接続してるかチェック
            if (!HasNetworkConnection()) {
                return BuyFailureReason.NetworkUnavailable;
            }

			// 結果を受け取る処理を設定
			OnPurchaseSuccessResult = successResult;
			// Stored before InitiatePurchase because the store reports back through
			// ProcessPurchase or OnPurchaseFailed; a second call before that overwrites the first
			// pair.
			OnPurchaseFailureResult = failureEvent;

            if (Application.platform == RuntimePlatform.Android) {
                // Android purchases require a payload; a null one undoes the delegate assignment
                // and fails with NotReceiveMessage.
                if (developerPayload == null) {
                    OnPurchaseSuccessResult = null;
                    OnPurchaseFailureResult = null;
                    return BuyFailureReason.NotReceiveMessage;
                }
                m_storeController.InitiatePurchase(product, developerPayload);
            } else {
                m_storeController.InitiatePurchase(product);
            }

			// 購入の通知が任意のタイミングで実行される
            return BuyFailureReason.None;
        } catch ( System.Exception) {
			// Any exception from the store call clears the delegates, so no stale callback fires
			// later.
			Debug.Log ("Exception" );
            OnPurchaseSuccessResult = null;
            OnPurchaseFailureResult = null;
            return BuyFailureReason.Unknown;
        }
    }

    /// <summary>
    /// UnityPurchasingの購入に成功した通知を受け取るコールバック関数
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Every branch returns Pending, so the store keeps the transaction open until
        // ConfirmPendingPurchase runs after the server accepts the receipt.
        string productId = args.purchasedProduct.definition.id;
        Product p = args.purchasedProduct;

        Debug.Log("Call ProcessPurchase " + productId);

        // サーバーとの接続に成功してからProductを確認済みにします
        UpdatePendingProduct(p.transactionID, p, PurchaseProcessingResult.Pending);

        // With no BuyProductID request waiting, the product is still recorded as pending, but no
        // delegate runs.
        if (OnPurchaseSuccessResult == null || OnPurchaseFailureResult == null)
        {
            return PurchaseProcessingResult.Pending;
        }

        // A null id is reported as ProductUnavailable through the failure delegate.
        if (productId == null)
        {
            OnPurchaseFailureResult(p, PurchaseFailureReason.ProductUnavailable);
            OnPurchaseSuccessResult = null;
            OnPurchaseFailureResult = null;
            return PurchaseProcessingResult.Pending;
        }

        try
        {
            // 購入完了通知
            OnPurchaseSuccessResult(p);
            // In the alert flow the success delegate is BuySuccess, which sends the receipt to the
            // server; an exception from it is reported as DuplicateTransaction.
            return PurchaseProcessingResult.Pending;
        }
        catch (Exception e)
        {
            Debug.Log("Exception ProcessPurchase: " + e.Message);
            OnPurchaseFailureResult(p, PurchaseFailureReason.DuplicateTransaction);
            return PurchaseProcessingResult.Pending;
        }
        finally
        {
            // Runs after every outcome of the try, so each request's delegates fire for one store
            // callback only.
            OnPurchaseSuccessResult = null;
            OnPurchaseFailureResult = null;
        }
    }

    /// <summary>
    /// UnityPurchasingの購入に失敗した通知を受け取るコールバック関数
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The failure is forwarded only if a request is waiting; the delegates are cleared either
        // way.
        if (OnPurchaseFailureResult != null) {
            OnPurchaseFailureResult(product, failureReason);
        }
        OnPurchaseSuccessResult = null;
        OnPurchaseFailureResult = null;
    }

    /// <summary>
    /// 購入完了処理
    /// </summary>
    public bool ConfirmPendingPurchase(Product product)
    {
        // Returns false without confirming when the store is not ready or the device is offline;
        // otherwise the store confirms the transaction and it leaves _pendingProduct.
        if (!IsInitialized()) {
            return false;
        }

        if (!HasNetworkConnection()) {
            return false;
        }

        // サーバーに確認する為には、Pending状態である必要がある
        m_storeController.ConfirmPendingPurchase(product);

        // 確認済みにする
        UpdatePendingProduct(product.transactionID, product, PurchaseProcessingResult.Complete);

        return true;
    }

    /// <summary>
    /// Pending状態のsetter
    /// </summary>
    private void UpdatePendingProduct(string transactionId, Product product, PurchaseProcessingResult result)
    {

        // Products without a receipt are never tracked. A Pending update replaces any entry with
        // the same transaction id, so a repeated callback keeps one entry, and Complete removes
        // the entry if present.
        if (!product.hasReceipt) {
            return;
        }

        if (result == PurchaseProcessingResult.Pending)
        {
            // ConfirmPendingPurchase することで、未完了トランザクションとして保存する
            if (_pendingProduct.ContainsKey(transactionId)) {
                _pendingProduct.Remove(transactionId);
            }
            _pendingProduct.Add(transactionId, product);
        }
        else if (result == PurchaseProcessingResult.Complete)
        {
            // 完了済みを示す為、未完了トランザクションとしていた設定を削除する
            if (_pendingProduct.ContainsKey(transactionId)) {
                _pendingProduct.Remove(transactionId);
            }
        }
    }

    /// <summary>
    /// ネットワーク接続しているかチェック
    /// </summary>
    private bool HasNetworkConnection()
    {
        return (Application.internetReachability != NetworkReachability.NotReachable);
    }

    /// <summary>
    /// 商品id から Productクラスを取得
    /// </summary>
    public Product GetProductWithId(string id) {
        if (!IsInitialized()) {
            InitializePurchasing();
        }
        return m_storeController.products.WithID(id);
    }

    public void CreateBillingInductionAlert(Action finishedEvent) {
        OnPurchaseFinished = finishedEvent;
        // A null action is replaced by a no-op, so later alerts always receive something to call.
        if (OnPurchaseFinished == null) {
            OnPurchaseFinished = () => {return;};
        }

        string productId = "com.belmelix.stellightmusicgame.adshide";
        // A receipt known to the store without the local paid flag leads to the restore prompt;
        // otherwise the purchase prompt appears, and accepting it starts BuyNonConsumable.
        if (IsExistPayedReceipt(productId) && !IsExistPayedLogInDB()) {
            CreateRestorationAlert (productId, OnPurchaseFinished);
        } else {
            AlertController.CreateSelectionAlert (Localization.Get("LOCALIZATION_IAP_CAN_ADSHIDE"), () => {
                // The saved username becomes the developer payload; PlayerPrefs.GetString returns
                // an empty string for a missing key, never null, so the Android payload check
                // passes.
                BuyNonConsumable (productId, PlayerPrefs.GetString (NetworkConstants.USERNAME), 
                    new SuccessEvent (BuySuccess), new FailureEvent (BuyFailed));
            }, OnPurchaseFinished);
        }
    }

    private void BuySuccess(Product p) {
        Debug.Log ("Send PurchaseRequest" + p.definition.id);
        // The server's verdict arrives in OnPurchaseRequestSuccess or OnPurchaseRequestError, and
        // the product stays pending until then.
        CLHttpRequest request = IAPConnector.PurchaseRequest (p, OnPurchaseRequestSuccess, OnPurchaseRequestError);
        request.send ();
    }

    private void BuyFailed(Product p, PurchaseFailureReason error) {
        Debug.Log ("購入商品 : " + p.receipt);
        Debug.Log ("PurchaseFailureReason : " + error);
        // The null check lets the failure alert appear once, since the action is cleared after
        // use.
        if (OnPurchaseFinished != null) {
            AlertController.CreateConsentAlert (Localization.Get ("LOCALIZATION_IAP_FAIL_PURCHASE"), OnPurchaseFinished, true);
            OnPurchaseFinished = null;
        }
    }

    private void OnPurchaseRequestSuccess(JsonData jd) {
        // The reply must carry is_valid as a bool and transaction_id and product_id as strings for
        // these casts to succeed.
        bool isValid = (bool)jd ["is_valid"];
        string transactionId = (string)jd ["transaction_id"];
        string productId = (string)jd ["product_id"];

        bool receiptResult = ReceiptValidationResult (isValid, transactionId);
		// The paid flag is set only after both validation and confirmation succeeded, and only for
		// the registered product id.
		if(receiptResult && productId == "com.belmelix.stellightmusicgame.adshide") {
            DataManager.GetInstance ().UserData.SetIsPayedAdsHide (true);
		}

        // When ReceiptValidationResult failed, it already showed its own alert and cleared the
        // action, so this success alert is skipped.
        if (OnPurchaseFinished != null) {
            AlertController.CreateConsentAlert (Localization.Get ("LOCALIZATION_IAP_SUCCESS_PURCHASE"), OnPurchaseFinished, true);
            OnPurchaseFinished = null;
        }

    }

    /// <summary>
    /// Three checks in order: the server's verdict, a matching pending transaction, then a
    /// successful store confirmation; the first one that fails shows its own alert, clears the
    /// action and returns false. E.g. a valid receipt whose transaction id is absent from
    /// _pendingProduct gets the item-failure alert.
    /// </summary>
    private bool ReceiptValidationResult(bool isValid, string transactionId) {
        if (!isValid) {
            if (OnPurchaseFinished != null) {
                AlertController.CreateConsentAlert (Localization.Get ("LOCALIZATION_IAP_FAIL_VALIDATION"), OnPurchaseFinished, true);
                OnPurchaseFinished = null;
            }
            return false;
        } else if (transactionId == null || !_pendingProduct.ContainsKey (transactionId)) {
            if (OnPurchaseFinished != null) {
                AlertController.CreateConsentAlert (Localization.Get ("LOCALIZATION_IAP_FAIL_GETITEM"), OnPurchaseFinished, true);
                OnPurchaseFinished = null;
            }
            return false;
        }

        Product product = _pendingProduct [transactionId];

        bool confirmSuccess = ConfirmPendingPurchase (product);
        if (!confirmSuccess) {
            if (OnPurchaseFinished != null) {
                AlertController.CreateConsentAlert (Localization.Get ("LOCALIZATION_IAP_FAIL_PURCHASE"), OnPurchaseFinished, true);
                OnPurchaseFinished = null;
            }
            return false;
        }
        return true;
    }

    private void OnPurchaseRequestError(HTTPRequest request, HTTPResponse response) {
        if (OnPurchaseFinished != null) {
            AlertController.CreateConsentAlert ( Localization.Get("LOCALAZATION_CONNECTION_ERROR") , OnPurchaseFinished, true);
            OnPurchaseFinished = null;
        }
    }

    /// <summary>
    /// Needs a ready store and a network connection, then scans all store products for this id with
    /// a receipt.
    /// </summary>
    private bool IsExistPayedReceipt(string productId) {

        if (!IsInitialized()) {
            return false;
        }

        if (!HasNetworkConnection()) {
            return false;
        }

        foreach(Product p in m_storeController.products.all) {
            if (p.definition.id == productId && p.hasReceipt) {
                return true;
            }
        }

        return false;
    }

    private bool IsExistPayedLogInDB(){
        // The local record of the paid flag that OnPurchaseRequestSuccess and
        // OnCreateRestorePurchaseLog set.
        return DataManager.GetInstance ().UserData.isPayedAdsHide;
    }

    public void CreateRestorationAlert(string productId, Action finishedEvent) {
        // Same no-op substitution as CreateBillingInductionAlert; accepting the prompt sends the
        // restore-log request.
        OnPurchaseFinished = finishedEvent;
        if (OnPurchaseFinished == null) {
            OnPurchaseFinished = () => {return;};
        }
        AlertController.CreateSelectionAlert (Localization.Get ("LOCALIZATION_IAP_DO_RESTORE_PURCHASELOG"), () => {
            SendCreateRestorePurchaseLogSuccess(productId);
        }, OnPurchaseFinished);
    }


    public void SendCreateRestorePurchaseLogSuccess(string productId) {
        Product p = GetProductWithId(productId);

        // The product is fetched from the store by id and sent to the server; the reply arrives in
        // OnCreateRestorePurchaseLog or its error handler.
        CLHttpRequest request = IAPConnector.CreateRestorePurchaseLogRequest (p, OnCreateRestorePurchaseLog, OnCreateRestorePurchaseLogError);
        request.send ();
    }

    private void OnCreateRestorePurchaseLog(JsonData jd) {
        bool isSuccess = (bool)jd ["is_success"];
        string transactionId = (string)jd ["transaction_id"];
        string productId = (string)jd ["product_id"];

        // A rejected restore shows the failure alert and leaves the flag unchanged.
        if (!isSuccess) {
            if (OnPurchaseFinished != null) {
                AlertController.CreateConsentAlert (Localization.Get ("LOCALIZATION_IAP_FAIL_RESTORE_PURCHASELOG"), OnPurchaseFinished, true);
                OnPurchaseFinished = null;
            }
            return;
        }

        // A transaction still pending from ProcessPurchase is confirmed here; the confirmation
        // result is not checked, and the flag below depends only on the product id.
        if (transactionId != null && _pendingProduct.ContainsKey (transactionId)) {
            Product p = _pendingProduct[transactionId];
			ConfirmPendingPurchase(p);
        }

        if (productId == "com.belmelix.stellightmusicgame.adshide") {
            DataManager.GetInstance ().UserData.SetIsPayedAdsHide (true);
        }

        AlertController.CreateConsentAlert (Localization.Get ("LOCALIZATION_IAP_RESTORE_PURCHASELOG"), OnPurchaseFinished, true);

    }

    private void OnCreateRestorePurchaseLogError(HTTPRequest request, HTTPResponse response) {
        // A network or HTTP failure of the restore request ends with the connection-error alert.
        if (OnPurchaseFinished != null) {
            AlertController.CreateConsentAlert ( Localization.Get("LOCALAZATION_CONNECTION_ERROR") , OnPurchaseFinished, true);
            OnPurchaseFinished = null;
        }
    }
}
