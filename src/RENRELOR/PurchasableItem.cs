/*
 * Describes one bank offer. Setters fill its fields one at a time, and the description lines are
 * built from them on each read. The price is set together with its string, or the string is set
 * alone for a cash price.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace RENRELOR
{
    /// <summary>
    /// One bank offer: a discounted unit, or a product for currency or cash, with what it gives,
    /// its bonus and its sale or stock mark. As serialized data, its strings start empty and its
    /// values at zero, never null.
    /// </summary>
    [Serializable]
    public class PurchasableItem : IUIBankItem
    {
        /// <summary>
        /// Shown in whole days by integer division. 259200 gives "VIP 3 d", 100000 gives "VIP 1 d",
        /// and 3600 gives "VIP 0 d".
        /// </summary>
        public int vipSeconds;

        public string StringID { get; private set; } = string.Empty;
        public string Name { get; private set; } = string.Empty;
        public string SpriteName { get; private set; } = string.Empty;
        public DonationType Type { get; private set; }
        public bool IsActive { get; set; } = true;
        public bool ForCash { get; set; }
        public int UnitID { get; private set; }
        public bool Sale { get; private set; }
        public bool Stock { get; private set; }
        public int DurationDiff { get; private set; }
        public CurrencyValue Price { get; private set; } = new CurrencyValue(CurrencyType.Silver, 0);
        public string PriceString { get; private set; } = string.Empty;
        public CurrencyValue CurrencyContent { get; private set; } = new CurrencyValue(CurrencyType.Silver, 0);
        public CurrencyValue CurrencyBonusContent { get; private set; } = new CurrencyValue(CurrencyType.Silver, 0);
        public CurrencyValue CurrencyStockPrice { get; private set; } = new CurrencyValue(CurrencyType.Silver, 0);

        /// <summary>
        /// Built from StringID; an id of "gold_1" gives "Donation_gold_1".
        /// </summary>
        public string PremiumTitle { get { return "Donation_" + StringID; } }

        /// <summary>
        /// Adds a line only for each non-zero part, so an offer with nothing set gives an empty
        /// array.
        /// </summary>
        public string[] PremiumDescription
        {
            get
            {
                List<string> lines = new List<string>();
                if (vipSeconds > 0) lines.Add("VIP " + (vipSeconds / 86400) + " d");
                if (CurrencyContent.Amount != 0) lines.Add(CurrencyContent.Type + " " + CurrencyContent.Amount);
                if (CurrencyBonusContent.Amount != 0) lines.Add("Bonus " + CurrencyBonusContent.Amount.ToString(CultureInfo.InvariantCulture));
                return lines.ToArray();
            }
        }

        public void SetStringID(string id) { StringID = id; }
        public void SetName(string name) { Name = name; }
        public void SetSpriteName(string spriteName) { SpriteName = spriteName; }
        public void SetType(DonationType type) { Type = type; }
        public void SetUnitID(int id) { UnitID = id; }
        public void SetSale(bool sale) { Sale = sale; }
        public void SetStock(bool stock) { Stock = stock; }
        public void SetDurationDiff(int duration) { DurationDiff = duration; }
        public void SetCurrencyContent(CurrencyType type, float amount) { CurrencyContent = new CurrencyValue(type, amount); }
        public void SetCurrencyBonusContent(CurrencyType type, float amount) { CurrencyBonusContent = new CurrencyValue(type, amount); }
        public void SetCurrencyStockPrice(CurrencyType type, float amount) { CurrencyStockPrice = new CurrencyValue(type, amount); }

        /// <summary>
        /// Sets Price and PriceString together. Gold with 150 gives the string "Gold 150".
        /// </summary>
        public void SetPriceValue(CurrencyType type, float amount)
        {
            Price = new CurrencyValue(type, amount);
            PriceString = type + " " + amount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Changes only PriceString and leaves Price as it was. ("USD", 1.5) gives "USD 1.50" in
        /// any culture. Whichever price setter runs last decides the string.
        /// </summary>
        public void SetPriceValueString(string currency, float amount)
        {
            PriceString = currency + " " + amount.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
