namespace RENRELOR
{
    /// <summary>
    /// A product as the server's product list describes it; the prices read as zero silver when
    /// the list gives none.
    /// </summary>
    public class ProductDonateCatalog
    {
        public string stringID;
        public bool forCash;
        public DonationType donationType;
        public string image;
        public bool isActive;
        public int vipSeconds;
        public CurrencyValue price = new CurrencyValue(CurrencyType.Silver, 0);
        public bool showBonusPrice;
        public CurrencyValue bonusPrice = new CurrencyValue(CurrencyType.Silver, 0);
        public bool stock;
        public float costForPlayer;
    }
}
