/// <summary>
/// Base for the store backends: keeps the IAPManager passed in and declares buying by store product
/// id plus price lookup as a number and as text.
/// </summary>
public abstract class Purchase
{
    protected IAPManager mIAPManager;
    public Purchase(IAPManager iapManager)
    {
        mIAPManager = iapManager;
    }

    public abstract void Buy(string productId);

    /// <summary>
    /// 返回元格式的价格
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public abstract decimal GetPrice(string productId);
    public abstract string GetPriceString(string productId);
}
