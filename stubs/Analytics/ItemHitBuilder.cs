// Stand-in for Google Analytics' item hit: the sold item's details.
public class ItemHitBuilder
{
    public string TransactionID { get; private set; }
    public string SKU { get; private set; }
    public string Name { get; private set; }
    public double Price { get; private set; }
    public long Quantity { get; private set; }
    public string CurrencyCode { get; private set; }

    public ItemHitBuilder SetTransactionID(string value) { TransactionID = value; return this; }
    public ItemHitBuilder SetSKU(string value) { SKU = value; return this; }
    public ItemHitBuilder SetName(string value) { Name = value; return this; }
    public ItemHitBuilder SetPrice(double value) { Price = value; return this; }
    public ItemHitBuilder SetQuantity(long value) { Quantity = value; return this; }
    public ItemHitBuilder SetCurrencyCode(string value) { CurrencyCode = value; return this; }
}
