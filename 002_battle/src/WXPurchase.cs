/// <summary>
/// Purchase subclass whose members do nothing. Buy and Initialize have empty bodies, GetPrice
/// returns 0 and GetPriceString returns null for every product id.
/// </summary>
public class WXPurchase : Purchase
{
    public WXPurchase(IAPManager iapManager) : base(iapManager)
    {
    }
    public void Initialize()
    {

    }
    public override void Buy(string productId)
    {
     
    }
    //該当プロダクトの価格
    public override decimal GetPrice(string productId)
    {
        return 0;
    }
    public override string GetPriceString(string productId)
    {
        return null;
    }
}
