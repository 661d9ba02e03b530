/*
 * Something the player buys shop items through: by the item itself or by its index.
 */
public interface IPurchase
{
    void Buy(ShopItem shopItem);

    void BuyShopItem(int index);
}
