public delegate void AWSInitializedHandler();

/// <summary>
/// Listeners receive the purchased goods array and may compare it by reference.
/// </summary>
public delegate void ItemBoughtHandler(ShopItemsAvaliables.VirtualGoods[] itemID);
