/*
 * Stands in for the Prime31 Android billing plugin (GooglePurchase): an owned purchase. The billing
 * stand-in never has one.
 */
public class GooglePurchase
{
    public string productId { get; private set; }
    public string originalJson { get; private set; }
    public string signature { get; private set; }
}
