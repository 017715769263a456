/// <summary>
/// 支付宝支付
/// </summary>
public class AlipayPurchase : Purchase
{
    /// <summary>
    /// Only passes the manager to the base Purchase constructor, which stores it.
    /// </summary>
    public AlipayPurchase(IAPManager iapManager) : base(iapManager) { }

    public void Initialize()
    {
    }

    public override void Buy(string productId)
    {
    }

    public override decimal GetPrice(string productId)
    {
        // Returns zero for any product id.
        return 0.0m;
    }

    public override string GetPriceString(string productId)
    {
        // Returns null for any product id, so callers get no price text.
        return null;
    }
}
