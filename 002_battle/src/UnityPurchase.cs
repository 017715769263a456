/*
 * Wraps Unity IAP for the Apple stores and Google Play, with purchases checked by the game server
 * before they are finished. Initialize stores the product table and starts UnityPurchasing, which
 * reports back through OnInitialized or OnInitializeFailed. A purchase runs from Buy to
 * InitiatePurchase; the store then calls ProcessPurchase or OnPurchaseFailed. ProcessPurchase
 * keeps the product in m_LastPurchaseProduct, leaves the transaction Pending and posts its
 * receipt, with player data, to a platform-specific validation URL. The server's error code then
 * decides whether the pending purchase is confirmed, either as a success or as a final rejection,
 * or is left pending with a notice that it will be checked at next login.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using static Data;

///Unityインアプリデポ
public class UnityPurchase : Purchase, IStoreListener
{

    private ConfigurationBuilder m_ConfigurationBuilder;
    /// <summary>
    /// Set only in OnInitialized. Until then GetPrice returns 0, GetPriceString returns null and
    /// Buy treats every product as unavailable.
    /// </summary>
    private IStoreController m_StoreController;
    /// <summary>
    /// Set in OnInitialized and used by Restore to restore Apple transactions.
    /// </summary>
    private IAppleExtensions m_AppleExtensions;

    /// <summary>
    /// These two flags are computed in InitializePurchasing. They choose the validation endpoint in
    /// GetStoreValidation and the alert text on failures. On other platforms both stay false.
    /// </summary>
    private bool m_IsAppleAppStoreSelected;
    private bool m_IsGooglePlayStoreSelected;

    /// <summary>
    /// Set by Initialize and passed to InitiatePurchase with every purchase.
    /// </summary>
    private string m_DeveloperPayload;

    private bool m_AppleCanMakePayments;
    private string m_AppleAppReceipt;
    /// <summary>
    /// The purchase awaiting server validation. ProcessPurchase sets it, and the validation result
    /// handlers clear it when they confirm the purchase. While it is set on Google Play, Buy
    /// re-sends it for validation instead of buying.
    /// </summary>
    private Product m_LastPurchaseProduct;
    /// <summary>
    /// True from Buy or ProcessPurchase until a validation HTTP callback or OnPurchaseFailed clears
    /// it.
    /// </summary>
    private bool m_PurchaseInProgress;

    /// <summary>
    /// Initialize sets m_IsInitializing. OnInitialized or OnInitializeFailed then clears it and
    /// sets exactly one of the other two flags.
    /// </summary>
    private bool m_IsInitializing;
    private bool m_IsInitialized;
    private bool m_InitializeFailed;

    /// <summary>
    /// Maps each product id to its ProductType. It is null until Initialize runs, and
    /// InitializePurchasing does nothing while it is null.
    /// </summary>
    private Dictionary<string,ProductType> mProducts;

    public UnityPurchase(IAPManager iapManager) : base(iapManager)
    {
    }

    public bool IsAppleAppStoreSelected
    {
        get { return m_IsAppleAppStoreSelected; }
    }
    public bool AppleCanMakePayments
    {
        get { return m_AppleCanMakePayments; }
    }
    public bool PurchaseInProgress
    {
        get { return m_PurchaseInProgress; }
    }

    public bool IsInitializing { get { return m_IsInitializing; } }
    public bool IsInitialized { get { return m_IsInitialized; } }
    public bool InitializeFailed { get { return m_InitializeFailed; } }

    /// <summary>
    /// Calls InitializePurchasing only when all three init flags are false, so it never starts a
    /// second initialization while one is running, has succeeded or has failed.
    /// </summary>
    public void Update()
    {
        if (m_IsInitializing || m_IsInitialized || m_InitializeFailed)
        {
            return;
        }

        InitializePurchasing();
    }

    /// <summary>
    /// Resets the init flags to the "initializing" state before the configuration is built. Unity
    /// IAP later calls back OnInitialized or OnInitializeFailed.
    /// </summary>
    public void Initialize(Dictionary<string,ProductType> productId2ProductType)
    {
        m_DeveloperPayload = "aSoulCrushDeveloperPayload";
        m_IsInitializing = true;
        m_IsInitialized = false;
        m_InitializeFailed = false;

        mProducts = productId2ProductType;
        InitializePurchasing();
    }

    public override void Buy(string productId)
    {
        //SA-10184 ユーザから売上未確定報告のフィードバックがあった場合は、強制的に売上を確定させる
        if (m_LastPurchaseProduct != null && m_IsGooglePlayStoreSelected)
        {
            m_PurchaseInProgress = true;
            GetStoreValidation(m_LastPurchaseProduct);
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_processing_last_transaction));
            return;
        }

        //指定した商品をプロダクトIDで検索する
        Product product = m_StoreController != null ? m_StoreController.products.WithID(productId) : null;

        //もし、商品が存在するなら
        if (product != null && product.availableToPurchase)
        {
            m_PurchaseInProgress = true;//買い物を開始したと示すフラグを立てる
            // This indicator is ended in OnGetAppStoreValidation, OnGetGooglePlayValidation or
            // OnPurchaseFailed.
            ActivityIndicator.Begin();//购买验证时，阻止玩家的其它操作
            Debugger.Log(string.Format("Purchasing product asychronously: [{0}]", product.definition.id));//デバッグ用
            // The outcome arrives asynchronously through ProcessPurchase on success or
            // OnPurchaseFailed on failure.
            m_StoreController.InitiatePurchase(product, m_DeveloperPayload);//ストアコントローラでIAPデポを開始する。

        }
        else
        {
            Debugger.Log("BuyProduct: FAIL. Not purchasing product, either is not found or is not available for purchase");//デバッグ用
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_cannot_buy));
        }
    }

    /// <summary>
    /// Matches on the store-specific id, not the generic definition id. It returns 0 when the store
    /// is not initialized or no product matches.
    /// </summary>
    public override decimal GetPrice(string productId)
    {
        if(m_StoreController == null)
            return 0;

        Product[] products = m_StoreController.products.all;
        foreach (Product product in products)
        {
            if (string.Equals(productId, product.definition.storeSpecificId))
            {
                return product.metadata.localizedPrice;
            }
        }
        return 0;
    }

    /// <summary>
    /// Works like GetPrice, but gives the store's formatted price text, or null for the same cases.
    /// </summary>
    public override string GetPriceString(string productId)
    {
        if (m_StoreController == null)
            return null;

        Product[] products = m_StoreController.products.all;
        foreach (Product product in products)
        {
            if (string.Equals(productId, product.definition.storeSpecificId))
            {
                return product.metadata.localizedPriceString;
            }
        }
        return null;
    }

    public void Restore()
    {
        // Only Apple stores get a restore call. On other platforms Restore does nothing, and the
        // result is only logged by OnAppleTransactionsRestored.
        if (m_IsAppleAppStoreSelected)
        {
            m_AppleExtensions.RestoreTransactions(OnAppleTransactionsRestored);//非消耗型的利润恢复，该函数是非消耗型拥有的
        }
    }

    /// <summary>
    /// Builds a fresh Unity IAP configuration from mProducts and hands it to
    /// UnityPurchasing.Initialize with this object as the listener.
    /// </summary>
    private void InitializePurchasing()
    {
        if(mProducts == null)
            return;

        //StandardPurchasingModuleは、サードパーティーサーバーではなく、未分類の購入のためのStoreからの利益を扱うプラットフォームにデフォルトのためのファクトリクラスです。IAPの論理および購入の権利認証を処理します。
        StandardPurchasingModule module = StandardPurchasingModule.Instance();

        //モジュールプラグインを設定する場合のマーケット、PurchasingModuleやストア名などが付いて購入します。
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);
        // The stored builder is not read anywhere else in this class.
        m_ConfigurationBuilder = builder;

        // Apple is selected for macOS, tvOS and iPhone players.
        m_IsAppleAppStoreSelected = (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS || Application.platform == RuntimePlatform.IPhonePlayer);
        // The Apple configuration is read on every platform, and its values are only stored.
        m_AppleCanMakePayments = builder.Configure<IAppleConfiguration>().canMakePayments;
        m_AppleAppReceipt = builder.Configure<IAppleConfiguration>().appReceipt;
        // Google Play is selected only on Android when the module's store is GooglePlay. Other
        // Android stores leave both store flags false, so no validation request is ever sent
        // there.
        m_IsGooglePlayStoreSelected = (Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay);

        Debugger.Log("Unity IAP开始初始化，Products:");
        // Each dictionary entry becomes one product, registered under its key with its
        // ProductType.
        foreach (var kvp in mProducts)
        {
            builder.AddProduct(kvp.Key, kvp.Value);
            Debugger.Log("ProductId:" + kvp.Key);
        }
        //初期化する。
        UnityPurchasing.Initialize(this, builder);

    }

    //Initialize成功した場合に、UnityのIAPインターフェイスで呼ばれます。
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // The store controller becomes usable from this point, so Buy and the price queries start
        // working.
        m_IsInitializing = false;
        m_IsInitialized = true;
        m_InitializeFailed = false;

        Debugger.Log("Unity IAP初始化成功");
        m_StoreController = controller;
        //プラットフォーム固有
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // Deferred Apple purchases are only logged and change no state.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnApplePurchaseDeferred);

        LogProductMetadatas(controller);
        LogProductDefinitions(controller);
    }

    //UnityのIAPインターフェイスで初期化に失敗した場合に呼ばれる。
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Setting m_InitializeFailed keeps Update from retrying. Failure reasons not listed in the
        // switch show no alert.
        m_IsInitializing = false;
        m_IsInitialized = false;
        m_InitializeFailed = true;

        Debugger.Log("Unity IAP初始化失败，error = " + error);
        switch (error)
        {
            case InitializationFailureReason.NoProductsAvailable :
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_iap_init_failed_no_products_available));
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                if (m_IsAppleAppStoreSelected)
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_iap_init_failed_purchasing_unavailable_apple));
                }
                else if (m_IsGooglePlayStoreSelected)
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_iap_init_failed_purchasing_unavailable_google));
                }
                else
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_iap_init_failed_purchasing_unavailable));
                }
                break;
            case InitializationFailureReason.AppNotKnown:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_iap_init_failed_unknow_app));
                break;
        }

    }

    //UnityのIAPインターフェイスで購入が成功すると呼ばれる。
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Keeps the product so the asynchronous validation result knows which pending purchase to
        // confirm.
        m_LastPurchaseProduct = e.purchasedProduct;
        m_PurchaseInProgress = true;

        Debugger.Log("Purchase OK: " + e.purchasedProduct.definition.id);//デバッグ用
        Debugger.Log("Has Receipt: " + e.purchasedProduct.hasReceipt);
        Debugger.Log("Receipt: " + e.purchasedProduct.receipt);

        GetStoreValidation(e.purchasedProduct);

        // Returning Pending keeps the transaction open in Unity IAP. The purchase is only finished
        // later, when a validation handler calls ConfirmPendingPurchase.
        return PurchaseProcessingResult.Pending;
    }

    /// <summary>
    /// Posts the product's receipt to the server endpoint of the selected store. When neither store
    /// flag is set, no request is made.
    /// </summary>
    private void GetStoreValidation(Product purchasedProduct)
    {

        if (m_IsAppleAppStoreSelected)
        {
            GetAppStoreValidation(purchasedProduct.receipt);//16進のレシートとしてサーバに持ってくる
        }
 
        if (m_IsGooglePlayStoreSelected)
        {
            GetGooglePlayValidation(purchasedProduct.receipt);//16進のレシートとしてサーバに持ってくる
        }
     
    }

    //Unity的IAP接口中当购买失败时被调用。
    public void OnPurchaseFailed(Product item, PurchaseFailureReason reason)
    {
        // m_LastPurchaseProduct is left untouched here. Only a validation result clears it.
        m_PurchaseInProgress = false;

        ActivityIndicator.End();
        Debugger.LogWarningFormat("购买商品失败，商品ID：{0}，商品类型：{1}，PurchaseFailureReason：{2}", item.definition.id, item.definition.type, reason);
        switch (reason)
        {
            case PurchaseFailureReason.PurchasingUnavailable:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed_purchasing_unavailable));
                break;
            case PurchaseFailureReason.ExistingPurchasePending:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed_existing_purchase_pending));
                break;
            case PurchaseFailureReason.ProductUnavailable:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed_product_unavailable));
                break;
            case PurchaseFailureReason.SignatureInvalid:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed_signature_invalid));
                break;
            case PurchaseFailureReason.PaymentDeclined:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed_payment_declined));
                break;
            case PurchaseFailureReason.DuplicateTransaction:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed_duplicate_transaction));
                break;
            case PurchaseFailureReason.Unknown:
                // For Unknown, Google Play players get their own alert text and all other players
                // get the generic failure text.
                GameUI.Open(garravex.PanelId.alert, m_IsGooglePlayStoreSelected ? DbcManager.GetUIText(garravex.UIText.alert_buy_failed_google) : DbcManager.GetUIText(garravex.UIText.alert_buy_failed));
                break;
            // Any other reason, such as a user cancellation, shows no alert.
            default:
                break;
        }
    }

    private void OnAppleTransactionsRestored(bool success)
    {
        Debugger.Log("Apple Transactions restored：" + success);
    }

    private void OnSamsungTransactionsRestored(bool success)
    {
        Debugger.Log("Samsung Transactions restored：" + success);
    }

    private void OnApplePurchaseDeferred(Product item)
    {
        Debugger.Log("Purchase deferred: " + item.definition.id);
    }

    private void OnAppleAppReceiptRefreshSucceeded(string appReceipt)
    {
        // Keeps the refreshed receipt in the same field that InitializePurchasing fills from the
        // Apple configuration.
        m_AppleAppReceipt = appReceipt;
        Debugger.Log("Refresh app receipt succeeded: " + appReceipt);
    }

    private void OnAppleAppReceiptRefreshFailed()
    {
        Debugger.Log("Refresh app receipt failed");
    }

    /// <summary>
    /// Logs store metadata only for products that can be bought. LogProductDefinitions logs every
    /// product.
    /// </summary>
    private void LogProductMetadatas(IStoreController controller)
    {
        Product[] products = controller.products.all;
        foreach (Product product in products)
        {
            if (product.availableToPurchase)
            {
                Debugger.LogFormat("Available items, localizedTitle:{0}, \nlocalizedDescription:{1}, \nisoCurrencyCode:{2}, \nlocalizedPrice:{3}, \nlocalizedPriceString:{4}, \ntransactionID:{5}, \nreceipt:{6}",
                    product.metadata.localizedTitle, product.metadata.localizedDescription,
                    product.metadata.isoCurrencyCode, product.metadata.localizedPrice,
                    product.metadata.localizedPriceString, product.transactionID, product.receipt);
            }
        }
    }

    private void LogProductDefinitions(IStoreController controller)
    {
        Product[] products = controller.products.all;
        foreach (Product product in products)
        {
            Debugger.LogFormat("id: {0}\nstore-specific id: {1}\ntype: {2}\n", product.definition.id, product.definition.storeSpecificId, product.definition.type);
        }
    }

    /// <summary>
    /// Serialized to JSON in BuildValidateParam, so the field names are the keys the server
    /// receives. bundle_id is never assigned there, so it is sent as null.
    /// </summary>
    private class ValidateInfo
    {
        public long user_id;
        public string account;
        public string platform;
        public string bundle_id;
        public string app_version;
        public string product_name;
        public int server_id;
    }

    //レシートチェックエラーコードAPPSTORE
    private class AppStoreResponseInfo
    {
        /// <summary>
        /// The numbers must match the error codes the validation server returns. The 21000-range
        /// values follow Apple's receipt status codes, and the small values come from the game
        /// server.
        /// </summary>
        public enum ErrorCode
        {
            ok = 0,
            bundle_id_not_exist = 1,
            could_not_read_the_client_json = 2,
            open_pay_db_failed = 3,
            store_validation_curl_exec_error = 4,
            could_not_read_the_json = 21000, // apple server error
            receipt_property_malformed_or_missing = 21002,
            receipt_could_not_be_authenticated = 21003,
            shared_secret_not_match = 21004,
            receipt_server_not_available = 21005,
            subscription_has_expired = 21006,
            test_receipt_to_production_environment = 21007,
            production_receipt_to_test_environment = 21008,
            end,
        }

        public ErrorCode error_code;
        public string receipt_data;
    };

    //レシートチェックエラーコードGOOGLE_PLAY
    private class GooglePlayResponseInfo
    {
        /// <summary>
        /// Google Play validation codes. Values 0 to 4 match the App Store set, and 5 to 8 are
        /// specific to Play.
        /// </summary>
        public enum ErrorCode
        {
            ok = 0,
            bundle_id_not_exist = 1,
            could_not_read_the_client_json = 2,
            open_pay_db_failed = 3,
            store_validation_curl_exec_error = 4,
            yet_to_be_consumed = 5,//購入は終了しましたが、消耗していない
            consumed = 6,
            cancelled_or_refunded = 7,//オーダーキャンセル/払戻しをしました
            unknow = 8,//エラー提示
            end,
        }

        public ErrorCode error_code;
        public string receipt_data;
    };

    //appstore 検証帳簿
    private void GetAppStoreValidation(string receipt)
    {
        // The receipt is posted together with player data built by BuildValidateParam, and the
        // reply is handled in OnGetAppStoreValidation.
        string url = GameConfig.GetUrl(GameConfig.PHPCfg.UrlValidateAppStore);
        Debugger.LogFormat("UnityPurchase::GetAppStoreValidation, url={0}，receipt长度：{1}", url, receipt.Length);
        var parameters = BuildValidateParam(receipt);

        WWWUtility.HttpPost(mIAPManager, url, parameters, OnGetAppStoreValidation, 3, 1000);
    }

    /// <summary>
    /// Sorts the reply into three groups. On ok the purchase is confirmed with a success alert. On
    /// a permanent rejection it is confirmed anyway, so the store stops redelivering it, and a
    /// failure alert is shown. On a transient server or environment error it stays pending with a
    /// "will validate at next login" alert. Codes with no case, such as end, do nothing.
    /// </summary>
    private void AppStoreValidateResult(string content)
    {
        AppStoreResponseInfo responseInfo;
        // An unparsable reply is handled like a transient error: nothing is confirmed and the
        // product stays in m_LastPurchaseProduct.
        if (!Utility.TryFromJson(content, out responseInfo))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_receipt_failed_will_validate_when_next_login));
            Debugger.LogError("ValidateResponseInfo解析失败，responseInfo为null，content: " + content);
            return;
        }

        Debugger.Log("AppStore购买校验结果: " + responseInfo.error_code);
        switch (responseInfo.error_code)
        {
            case AppStoreResponseInfo.ErrorCode.ok:
                // The field is cleared before the confirm call, so Buy's Google Play retry branch
                // no longer sees this product.
                Product purchasedProduct = m_LastPurchaseProduct;
                m_LastPurchaseProduct = null;
                m_StoreController.ConfirmPendingPurchase(purchasedProduct);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_succeeded));
                break;
            case AppStoreResponseInfo.ErrorCode.receipt_property_malformed_or_missing:
            case AppStoreResponseInfo.ErrorCode.receipt_could_not_be_authenticated:
            case AppStoreResponseInfo.ErrorCode.shared_secret_not_match:
            case AppStoreResponseInfo.ErrorCode.subscription_has_expired:
            case AppStoreResponseInfo.ErrorCode.bundle_id_not_exist:
            case AppStoreResponseInfo.ErrorCode.could_not_read_the_client_json:
                purchasedProduct = m_LastPurchaseProduct;
                m_LastPurchaseProduct = null;
                //消却
                m_StoreController.ConfirmPendingPurchase(purchasedProduct);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed));
           
                break;
            // Nothing is confirmed in this group, so the transaction stays pending and
            // m_LastPurchaseProduct keeps it for a later retry.
            case AppStoreResponseInfo.ErrorCode.could_not_read_the_json:
            case AppStoreResponseInfo.ErrorCode.receipt_server_not_available:
            case AppStoreResponseInfo.ErrorCode.test_receipt_to_production_environment:
            case AppStoreResponseInfo.ErrorCode.production_receipt_to_test_environment:
            case AppStoreResponseInfo.ErrorCode.open_pay_db_failed:
            case AppStoreResponseInfo.ErrorCode.store_validation_curl_exec_error:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_receipt_failed_will_validate_when_next_login));
                break;
        }
    }

    private void OnGetAppStoreValidation(WWW www)
    {
        // The in-progress flag and the indicator are released before anything is checked, so they
        // clear on both transport errors and server replies.
        m_PurchaseInProgress = false;
        ActivityIndicator.End();

        // A transport error is treated like a transient validation error, and the purchase is left
        // pending.
        if (!string.IsNullOrEmpty(www.error))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_receipt_failed_will_validate_when_next_login));
            Debugger.LogErrorFormat("AppStore校验失败，error={0}, url={1}", www.error, www.url);
            return;
        }

        AppStoreValidateResult(www.text);
    }

    //Google PlayストアのレシートAPI
    private void GetGooglePlayValidation(string receipt)
    {
        // Mirrors GetAppStoreValidation, but uses the Google Play URL and callback.
        string url = GameConfig.GetUrl(GameConfig.PHPCfg.UrlValidateGooglePlay);
        Debugger.LogFormat("UnityPurchase::GetGooglePlayValidation, url={0}，receipt长度：{1}", url, receipt.Length);
        var parameters = BuildValidateParam(receipt);

        WWWUtility.HttpPost(mIAPManager, url, parameters, OnGetGooglePlayValidation, 3, 1000);
    }

    /// <summary>
    /// Follows AppStoreValidateResult. Here consumed and cancelled_or_refunded are the final
    /// rejections. yet_to_be_consumed matches no case, so it neither confirms the purchase nor
    /// shows an alert.
    /// </summary>
    private void GooglePlayValidateResult(string content)
    {
        GooglePlayResponseInfo responseInfo;
        if (!Utility.TryFromJson(content, out responseInfo))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_receipt_failed_will_validate_when_next_login));
            Debugger.LogError("ValidateResponseInfo解析失败，responseInfo为null，content: " + content);
            return;
        }
        Debugger.Log("GooglePlay购买校验结果: " + responseInfo.error_code);
        switch (responseInfo.error_code)
        {
            case GooglePlayResponseInfo.ErrorCode.ok:
                Product purchasedProduct = m_LastPurchaseProduct;
                m_LastPurchaseProduct = null;
                m_StoreController.ConfirmPendingPurchase(purchasedProduct);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_succeeded));
                break;
            case GooglePlayResponseInfo.ErrorCode.bundle_id_not_exist:
            case GooglePlayResponseInfo.ErrorCode.could_not_read_the_client_json:
            case GooglePlayResponseInfo.ErrorCode.consumed:
            case GooglePlayResponseInfo.ErrorCode.cancelled_or_refunded:
                purchasedProduct = m_LastPurchaseProduct;
                m_LastPurchaseProduct = null;
                //消却
                m_StoreController.ConfirmPendingPurchase(purchasedProduct);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_buy_failed));

                break;
            // Nothing is confirmed here, so Buy's Google Play branch will re-send this product for
            // validation on the player's next purchase attempt.
            case GooglePlayResponseInfo.ErrorCode.open_pay_db_failed:
            case GooglePlayResponseInfo.ErrorCode.store_validation_curl_exec_error:
            case GooglePlayResponseInfo.ErrorCode.unknow:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_receipt_failed_will_validate_when_next_login));
                break;
            }
    }

    private void OnGetGooglePlayValidation(WWW www)
    {
        // As with the App Store callback, the flag and the indicator are released before the
        // result is examined.
        m_PurchaseInProgress = false;
        ActivityIndicator.End();

        if (!string.IsNullOrEmpty(www.error))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_receipt_failed_will_validate_when_next_login));
            Debugger.LogErrorFormat("GooglePlay校验失败，error={0}, url={1}", www.error, www.url);
            return;
        }

        GooglePlayValidateResult(www.text);
    }

    /// <summary>
    /// Builds the three POST fields. For example, a receipt string R gives "receipt" = Bin2Hex(R).
    /// "validate_info" is Bin2Hex of the JSON-serialized ValidateInfo, and "time" is the current
    /// UTC time from Utility.GetUtcNow, formatted as a string.
    /// </summary>
    Dictionary<string, string> BuildValidateParam(string receipt)
    {
        var validaterInfo = new ValidateInfo
        {
            user_id = PlayerDataMgr.User.Id,
            account = PlayerDataMgr.Account,
            platform = Utility.GetPlatformName(),
            app_version = Application.version,
            product_name = Application.productName,
            server_id = (int)common.Logic.GetCurrentServerId()
        };
        // Serialized with Newtonsoft, so the ValidateInfo field names become the JSON keys.
        var validateStr = JsonConvert.SerializeObject(validaterInfo);

        var parameters = new Dictionary<string, string>
        {
            { "validate_info", Utility.Bin2Hex(validateStr)},
            { "receipt", Utility.Bin2Hex(receipt)},
            { "time", Utility.GetUtcNow().ToString() },
        };
        return parameters;
    }

    /// <summary>
    /// Writes one receipt to persistentDataPath/log, in a file named after the current local time.
    /// Empty receipts are only logged as errors, and IO exceptions are logged as warnings, not
    /// thrown.
    /// </summary>
    private void RecordReceipt(string receipt)
    {
        if (string.IsNullOrEmpty(receipt)) { Debugger.LogError("RecordReceipt:Receipt is Null"); return; }
        try
        {
            string fileCatalogue = Application.persistentDataPath + "/log";
            if (!Directory.Exists(fileCatalogue))
            {
                Directory.CreateDirectory(fileCatalogue);
            }
            // The time is written with dots instead of colons because some file systems reject
            // colons in file names.
            string date = System.DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");
            string path = string.Format("{0} receipt.txt", date);
            fileCatalogue = string.Format("{0}/{1}", fileCatalogue, path);

            StreamWriter sw = new StreamWriter(new FileStream(fileCatalogue, FileMode.OpenOrCreate, FileAccess.ReadWrite));
            sw.WriteLine(receipt);
            sw.Flush();
            sw.Dispose();
            sw.Close();
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(ex.Message);
        }
    }
}
