/// <summary>
/// Singleton whose Initialize creates a WXPurchase for the given IAPManager and initializes it.
/// </summary>
public class WXPay : Singleton<WXPay>
{
    private WXPurchase mPurchase;
    public void Initialize(IAPManager iapManager)
    {
        mPurchase = new WXPurchase(iapManager);
        mPurchase.Initialize();
    }
}
