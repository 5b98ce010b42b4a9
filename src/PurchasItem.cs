/// <summary>
/// 商店中可购买的item
/// </summary>
public class PurchasItem
{
    /// <summary>
    /// All four fields are plain strings; nothing here parses or checks them.
    /// </summary>
    public string Identifer;
    public string Title;
    public string Description;
    public string Price;
}
