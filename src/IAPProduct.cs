/// <summary>
/// A product as the app store describes it: its id and localized price.
/// </summary>
public class IAPProduct
{
    public string productId;
    public string price;
    public string currencyCode;
}
