/*
 * Tests for the bank: the items built from units, products, offers, VIPs and the store catalog,
 * the donation page it opens, and the buy paths for currency and for cash. Each BankTests instance
 * clears the host, the store catalog and the AppsFlyer log, loads the UI scene and bank data,
 * serves it, and subscribes a Recorder to the BankController. Most tests send ProfileUpdated
 * first, because the store initialisation message only appears after it. DonationWindowTests opens
 * the donation window over four sale units and checks its tabs, grid and parameters panel.
 */
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class BankTests
{
    /// <summary>
    /// Records each BuyUnit parameter, so a test can check which unit the bank asked to buy.
    /// </summary>
    class Listener : PSYController
    {
        public readonly List<PSYParams> BuyUnit = new List<PSYParams>();

        public override void PSYEventHandler(PSYEvent e, PSYParams param)
        {
            if (e == PSYEvent.BuyUnit) BuyUnit.Add(param);
        }
    }

    readonly BankController bank;
    readonly Recorder events = new Recorder();

    public BankTests()
    {
        // These logs are static, so they are cleared first; otherwise Single and Last could pick
        // up entries left by an earlier test.
        Host.Clear();
        UnityPurchasing.Catalog.Clear();
        AppsFlyer.Events.Clear();
        UITest.Scene();
        Bank.Load();
        Bank.Serve();
        Host.Step(0.1f);
        bank = StaticType.Bank.Instance<BankController>();
        bank.AddSubscriber(events);
    }

    /// <summary>
    /// First throws when no item has this name, which fails the test at once.
    /// </summary>
    PurchasableItem Item(string name)
    {
        return bank.Items.Cast<PurchasableItem>().First(i => i.Name == name);
    }

    void Buy(string name)
    {
        // The buy is requested through the UI instance's BankBuyProductId event, not through a
        // call on the bank.
        StaticType.UI.Instance().Event(Message.BankBuyProductId, Item(name));
    }

    /// <summary>
    /// Runs two frames so the donation page can open, checks that it is the current page, and
    /// returns the text of the selected tab.
    /// </summary>
    static object OpenedTab()
    {
        Host.Frames(2, 0.1f);
        Assert.Equal(ARPage.Donation, ARGUEManager.Current);
        return UITest.Widget(((WndDonation)ARGUEManager.Window).title.items.Single(i => i.view.Selected), "Text");
    }

    [Fact]
    public void TheItemsComeFromUnitsProductsOffersAndVipsAndTheStore()
    {
        // Before ProfileUpdated no currency is available for donation. Afterwards the IAP
        // initialised message has been sent exactly once.
        Assert.False(bank.AvailabilityCheckDonationType(CurrencyType.Gold));
        bank.Reaction(Message.ProfileUpdated);
        Assert.Single(events.Of(Message.OnBankIAPInitialized));
        Assert.Equal(new[] { "Tiger", "gold_100", "silver_1000", "vip_7", "kit_1" }, bank.Items.Select(i => i.Name));
        PurchasableItem tiger = Item("Tiger"), gold = Item("gold_100"), vip = Item("vip_7");
        // Tiger is a Units item priced at 750, with unit id 31, and it is on sale.
        Assert.Equal(new object[] { DonationType.Units, 750f, 31, true }, new object[] { tiger.Type, tiger.Price.Amount, tiger.UnitID, tiger.Sale });
        Assert.Equal(new object[] { "USD 0.99", true, false, 0.2f }, new object[] { gold.PriceString, gold.Stock, gold.Sale, gold.CurrencyBonusContent.Amount });
        // The VIP bonus is 3/7, checked to four decimal places. The same value appears as the
        // bonus line in the donation window test.
        Assert.Equal(3 / 7f, vip.CurrencyBonusContent.Amount, 4);
        Assert.Equal(10, vip.CurrencyStockPrice.Amount);
        Assert.False(Item("kit_1").IsActive);
        // The silver product and the inactive kit are left out of the sale list.
        Assert.Equal(new[] { "Tiger", "gold_100", "vip_7" }, bank.SaleItems.Select(i => i.Name));
        Assert.True(bank.TypeExists(DonationType.Gold) && !bank.TypeExists(DonationType.Actions) && !bank.Empty);
        Assert.True(bank.AvailabilityCheckDonationType(CurrencyType.Silver));
        Assert.False(bank.AvailabilityCheckDonationType(CurrencyType.Exp));
    }

    [Fact]
    public void TheBankPageOpensOnlyAfterTheStoreWithItsTypeFilter()
    {
        StaticType.UI.Instance().Event(Message.DataRequest, DataType.UI, DataKey.GetBankItems, false);
        // A GetBankItems request made before the store is ready opens no window.
        Assert.True(ARGUEManager.Window == null);
        bank.Reaction(Message.ProfileUpdated);
        // Actions has no items, so this request opens nothing either. The Gold request then lists
        // only gold_100.
        bank.Reaction(Message.DataRequest, DataType.UI, DataKey.GetBankItems, true, DonationType.Actions);
        Assert.True(ARGUEManager.Window == null);
        bank.Reaction(Message.DataRequest, DataType.UI, DataKey.GetBankItems, true, DonationType.Gold);
        Host.Frames(2, 0.1f);
        WndDonation window = (WndDonation)ARGUEManager.Window;
        Assert.Equal(new[] { "gold_100" }, window.grid.Cast<Transform>().Select(t => UITest.Widget(t.GetComponent<ItemDonation>(), "Text")));
    }

    [Fact]
    public void CurrencyPurchasesAskTheStoreTheHangarOrTheServer()
    {
        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        bank.Reaction(Message.ProfileUpdated);
        // With 300 silver, the 750-silver Tiger cannot be bought, so the Silver tab opens. With 5
        // gold, silver_1000 opens the Gold tab.
        StaticContainer.Profile.Balance[CurrencyType.Silver].SetAmount(300);
        Buy("Tiger");
        Assert.Equal("UI_Donation_Silver", OpenedTab());
        StaticContainer.Profile.Balance[CurrencyType.Gold].SetAmount(5);
        Buy("silver_1000");
        Assert.Equal("UI_Donation_Gold", OpenedTab());
        // The failed buys leave the price unchanged and lock no UI.
        Assert.Equal(750, Item("Tiger").Price.Amount);
        Assert.Empty(events.Of(Message.LockUI));

        StaticContainer.Profile.Balance[CurrencyType.Silver].SetAmount(750);
        StaticContainer.Profile.Balance[CurrencyType.Gold].SetAmount(50);
        Buy("Tiger");
        // With enough silver, the unit buy reaches the listener as a BuyUnit event with unit id
        // 31.
        Assert.Equal(31, listener.BuyUnit.Single().Int);
        Buy("vip_7");
        // The VIP buy becomes a single server request carrying the product code.
        Assert.Equal(new object[] { DataType.Server, DataKey.BuyVip, "productCode", "vip_7" }, events.Of(Message.DataRequest).Single());
        // A failed BuyVip response requests no layout. A successful one loads the Loading scene
        // and asks for the Hangar page.
        bank.Reaction(Message.DataResponse, DataKey.BuyVip, false);
        Assert.Empty(events.Of(Message.LayoutRequest));
        bank.Reaction(Message.DataResponse, DataKey.BuyVip, true);
        Assert.Equal("Loading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(ARPage.Hangar, events.Of(Message.LayoutRequest).Single()[0]);
        // Over these buys the UI is locked twice and then unlocked twice, in that order.
        Assert.Equal(new[] { true, true, false, false }, events.Of(Message.LockUI).Select(p => (bool)p[0]));
    }

    [Fact]
    public void CashPurchasesAreUnpaidOrValidatedOrDeclinedAndConfirmed()
    {
        bank.Reaction(Message.ProfileUpdated);
        List<IapPayment> paid = new List<IapPayment>();
        bank.OnPurchasedEvent += paid.Add;
        // With no payment queued, the store purchase fails with a purchase_failed event and
        // nothing is confirmed.
        Buy("gold_100");
        Assert.Equal("purchase_failed", AppsFlyer.Events.Single().Key);
        Assert.Empty(UnityPurchasing.Confirmed);

        // PayNextPurchase lets the next purchase succeed. It then reaches OnPurchasedEvent and is
        // reported to AppsFlyer and Google Analytics.
        UnityPurchasing.PayNextPurchase();
        Buy("gold_100");
        Assert.Equal("gold_100", paid.Single().product.definition.id);
        Assert.Equal("af_purchase", AppsFlyer.Events.Last().Key);
        Assert.Equal("gold_100", GoogleAnalytics.Items.Last().SKU);
        // With this JSON as the receipt, the purchase is reported as not validated and
        // OnPurchasedEvent is not raised again. Both paid purchases are still confirmed, so the
        // count is 2.
        UnityPurchasing.PayNextPurchase("{\"forged\":true}");
        Buy("gold_100");
        Assert.Equal("purchase_not_validated", AppsFlyer.Events.Last().Key);
        Assert.Single(paid);
        Assert.Equal(2, UnityPurchasing.Confirmed.Count(p => p.definition.id == "gold_100"));
        // Confirmed is a static list, so it is cleared for later tests.
        UnityPurchasing.Confirmed.Clear();
    }

    [Fact]
    public void AStoreThatFailsDisablesItsItemsButCurrencyPremium()
    {
        // With an empty product list, the Tiger unit item ends up inactive and the bank reports
        // that it is not initialised.
        GameData.products = new List<object>();
        bank.Reaction(Message.ProfileUpdated);
        Assert.False(Item("Tiger").IsActive);
        Assert.False(bank.IsInitialized);
    }
}

public class DonationWindowTests
{
    readonly BankController bank;

    public DonationWindowTests()
    {
        Host.Clear();
        UnityPurchasing.Catalog.Clear();
        UITest.Scene();
        Bank.Load();
        Bank.Serve();
        // Four locked units with ids 31 to 34, each at sale percent 0.5 and a current price of 100
        // silver.
        StaticType.MainData.Instance<MainData>().SetUnits(Enumerable.Range(31, 4).Select(id =>
            new Unit(id, "Tank" + id, Status.Locked, new UnitSettings()) { SalePercent = 0.5f, CurrentPrice = new CurrencyValue(CurrencyType.Silver, 100) }).ToArray());
        Host.Step(0.1f);
        bank = StaticType.Bank.Instance<BankController>();
        bank.Reaction(Message.ProfileUpdated);
    }

    static WndDonation Open(params object[] param)
    {
        // With no arguments, the layout gets null parameters instead of an empty PSYParams.
        ARGUEManager.Layout(ARPage.Donation, param.Length == 0 ? null : PSYParams.New(param));
        Host.Frames(2, 0.1f);
        return (WndDonation)ARGUEManager.Window;
    }

    static string[] Tabs(WndDonation window)
    {
        // Puts a leading star on the selected tab so its selection can be checked together with
        // its text.
        return window.title.items.Select(i => (i.view.Selected ? "*" : "") + UITest.Widget(i, "Text")).ToArray();
    }

    static ItemDonation[] Items(WndDonation window)
    {
        // Grid children without an ItemDonation are skipped.
        return window.grid.Cast<Transform>().Select(t => t.GetComponent<ItemDonation>()).Where(i => i != null).ToArray();
    }

    [Fact]
    public void EmptyTabsAreDroppedAndTheTabFallsBack()
    {
        // Tank32 is made inactive, yet the Units tab below still lists it.
        bank.Items.Cast<PurchasableItem>().First(i => i.Name == "Tank32").IsActive = false;
        // Asking for the empty Actions tab falls back to the Sale tab, and Actions is left out of
        // the tab list.
        WndDonation window = Open(DonationType.Actions);
        Assert.Equal(new[] { "*UI_Donation_Sale", "UI_Donation_Premium", "UI_Donation_Gold", "UI_Donation_Silver", "UI_Donation_Units" }, Tabs(window));
        Assert.Equal(6, Items(window).Length);
        Assert.Equal(new Vector2(0, 1), window.group.GetComponent<RectTransform>().pivot);

        UITest.Click(window.title.items[4]);
        Host.Frames(2, 0.1f);
        Assert.Equal(new[] { "Tank31", "Tank32", "Tank33", "Tank34" }, Items(window).Select(i => UITest.Widget(i, "Text")));
        // Selecting the fourth and last unit scrolls the list to its right end, a horizontal
        // position of 1.
        Items(window)[3].button.view.Select();
        Host.Frames(4, 0.1f);
        Assert.Equal(1, window.scrollRect.horizontalNormalizedPosition);

        UITest.Click(window.title.items[1]);
        Host.Frames(2, 0.1f);
        Assert.Equal(new Vector2(960, 0), window.group.GetComponent<RectTransform>().anchoredPosition);
        ItemDonation vip = Items(window).Single();
        // Two clicks on the VIP item, one step apart, fill the parameters panel with the VIP's
        // title.
        UITest.Click(vip);
        Host.Step(0.1f);
        UITest.Click(vip);
        Host.Step(0.1f);
        Assert.Equal("Donation_vip_7", UITest.Widget(window.parameters, "Title"));
        UnityEngine.UI.Text[] lines = window.parameters.GetComponentsInChildren<UnityEngine.UI.Text>().Where(t => t.name.StartsWith("DonationLine")).ToArray();
        // Bonus 0.42857143 is the 3/7 bonus printed as a float. The two lines sit 60 units apart,
        // at -130 and -190.
        Assert.Equal(new[] { "VIP 7 d", "Bonus 0.42857143" }, lines.Select(l => l.text));
        Assert.Equal(new[] { -130f, -190f }, lines.Select(l => l.rectTransform.anchoredPosition.y));

        // After a UnitBought event and one step, the VIP item is destroyed and one item remains in
        // the grid.
        PSYGUI.Event(PSYEvent.UnitBought, null);
        Host.Step(0.1f);
        Assert.True(vip == null);
        Assert.Single(Items(window));
    }

    [Fact]
    public void SteamShowsOnlyThePremiumTab()
    {
        // On Steam only a Premium tab is shown, and it is already selected.
        StaticType.UI.Instance<UI>().IsSteam = true;
        Assert.Equal(new[] { "*UI_Premium" }, Tabs(Open()));
    }
}
