/// <summary>
/// Delegate signatures for store events: initialization, balance and owned-items updates, and
/// purchases.
/// </summary>
public delegate void AWSInitializedHandler();

public delegate void ValueUpdatedHandler(int picodolares, System.Collections.Generic.List<string> comprados);

public delegate void ItemBoughtHandler(ShopItemsAvaliables.VirtualGoods[] itemID);
