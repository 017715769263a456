/*
 * Wraps a UnityPurchase for the stores it accepts: Apple platforms, and Android only when Google
 * Play is the selected store. Initialize always creates the purchase object but passes a product
 * list only on an accepted platform. Buy and both price getters check the same readiness
 * conditions first; Buy shows an alert for the first one that fails, while the getters quietly
 * return 0 or null. Update must run every frame, which IAPManager does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityPay : Singleton<UnityPay>
{
    private UnityPurchase mPurchase;

    public void Update()
    {
        // Skips ticking until Initialize has created the purchase object.
        if (null != mPurchase)
            mPurchase.Update();
    }

    public void Initialize(IAPManager iapManager)
    {
        mPurchase = new UnityPurchase(iapManager);
        // On other platforms the purchase object exists but gets no product list; every later
        // check tests the platform first, so nothing else is asked of it.
        if (IsPlatormSupported(Application.platform))
        {
            var productId2ProductType = BuildProductId2ProductType();
            mPurchase.Initialize(productId2ProductType);
        }
        else
        {
            Debugger.Log("当前平台不支持IAP：" + Application.platform);
        }
    }

    public void Buy(string productId)
    {
        // Rejects an empty id, such as one from a table row with no product_id, before any
        // readiness check.
        if (string.IsNullOrEmpty(productId))
        {
            GameUI.Open(garravex.PanelId.alert, "商品ID为空。");
            return;
        }
        if (!ValidateReady())
        {
            return;
        }

        mPurchase.Buy(productId);   
    }

    private Dictionary<string, ProductType> BuildProductId2ProductType()
    {
        // Drops rows with an empty product_id; ToDictionary throws if two rows share the same
        // product_id.
        return DbcManager.PayProduct
            .Where(kv => { return !string.IsNullOrEmpty(kv.Value.product_id); })
            .ToDictionary(kv => kv.Value.product_id, kv =>
            {
                // Every product is registered as consumable, whatever its row says.
                return ProductType.Consumable;
            });
    }

    /// <summary>
    /// 返回元格式的价格
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public decimal GetPrice(string productId)
    {
        // Same conditions as ValidateReady without the network check, returning 0 instead of
        // showing an alert.
        if (!IsPlatormSupported(Application.platform) ||
            mPurchase.InitializeFailed || 
            mPurchase.IsInitializing || !mPurchase.IsInitialized || 
            mPurchase.PurchaseInProgress ||
            (mPurchase.IsAppleAppStoreSelected && !mPurchase.AppleCanMakePayments))
        {
            return 0m;
        }

        return mPurchase.GetPrice(productId);
    }

    /// <summary>
    /// 返回带货币种类的价格
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public string GetPriceString(string productId)
    {
        // Same gate as GetPrice, returning null instead of 0.
        if (!IsPlatormSupported(Application.platform) ||
            mPurchase.InitializeFailed ||
            mPurchase.IsInitializing || !mPurchase.IsInitialized ||
            mPurchase.PurchaseInProgress ||
            (mPurchase.IsAppleAppStoreSelected && !mPurchase.AppleCanMakePayments))
        {
            return null;
        }

        return mPurchase.GetPriceString(productId);
    }

    private bool IsPlatormSupported(RuntimePlatform platform)
    {
        if (RuntimePlatform.IPhonePlayer == platform ||
            RuntimePlatform.OSXPlayer == platform ||
            RuntimePlatform.tvOS == platform)
        {
            return true;
        }

        if(RuntimePlatform.Android == platform)
        {
            // On Android the answer depends on the store the purchasing module targets; any store
            // other than Google Play gives false.
            var storeKey = StandardPurchasingModule.Instance().androidStore;
            return AndroidStore.GooglePlay == storeKey;
        }
        return false;
    }

    private bool ValidateReady()
    {
        // Checks run in a fixed order and only the first failure is shown, e.g. an uninitialized
        // store on a device with no network shows the initializing message, not the network one.
        if (!IsPlatormSupported(Application.platform))
        {
            GameUI.Open(garravex.PanelId.alert, "当前平台不支持IAP。");
            return false;
        }
        if (mPurchase.InitializeFailed)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_initialize_iap_failed));
            return false;
        }
        if (mPurchase.IsInitializing || !mPurchase.IsInitialized)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_initializing_iap));
            return false;
        }
        if (mPurchase.PurchaseInProgress)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_processing_last_transaction));
            return false;
        }
        if (mPurchase.IsAppleAppStoreSelected && !mPurchase.AppleCanMakePayments)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_device_forbidden_iap));
            return false;
        }
        // Network reachability is checked only here, not by the price getters.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network));
            return false;
        }

        return true;
    }
}
