/// <summary>
/// Builds an AlipayPurchase around the given IAPManager, then initializes it.
/// </summary>
public class AlipayPay : Singleton<AlipayPay>
{
    private AlipayPurchase mPurchase;

    public void Initialize(IAPManager iapManager)
    {
        mPurchase = new AlipayPurchase(iapManager);
        mPurchase.Initialize();
    }
}
