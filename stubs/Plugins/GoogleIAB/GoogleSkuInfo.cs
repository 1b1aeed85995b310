/*
 * Stands in for the Prime31 Android billing plugin (GoogleSkuInfo): a store item as the billing
 * stand-in reports it, without a price.
 */
public class GoogleSkuInfo
{
    internal GoogleSkuInfo(string sku)
    {
        productId = sku;
        title = sku;
        price = string.Empty;
        priceCurrencyCode = string.Empty;
    }

    public string productId { get; private set; }
    public string title { get; private set; }
    public string price { get; private set; }
    public string priceCurrencyCode { get; private set; }
    public long priceAmountMicros { get; private set; }
}
