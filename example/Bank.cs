/*
 * Stages a bank scene and drives purchases through it. Load adds the services and the bank
 * objects, and Serve fills GameData and UnityPurchasing.Catalog as the server and store would. Run
 * then sends messages in order: ProfileUpdated, then a UI DataRequest for the bank page, then a
 * click on each tab. It finishes with purchases that go through Buy. Buy finds an item by Name in
 * IBank.Items and sends BankBuyProductId through the UI. Purchases paid in game currency are
 * followed by the server's DataResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The bank with the game server's data and the store's catalog: the items, the bank page, and
/// purchases with currency and with cash.
/// </summary>
public static class Bank
{
    public static void Load()
    {
        GameObject services = new GameObject("Services");
        // Unit 31 "Tiger" is locked, with a 0.25 sale and a price of 1000 silver. Run later buys
        // it and answers with a BuyUnit response for unitId 31.
        services.AddComponent<MainData>().SetUnits(new Unit(31, "Tiger", Status.Locked, new UnitSettings())
        {
            SalePercent = 0.25f, CurrentPrice = new CurrencyValue(CurrencyType.Silver, 1000)
        });
        services.AddComponent<Profile>();
        services.AddComponent<Options>();
        services.AddComponent<UI>();
        services.AddComponent<Store>();
        services.AddComponent<AppsFlyerImpl>();
        services.AddComponent<RENRELOR.SceneManager>();
        GameObject bank = new GameObject("Bank");
        bank.AddComponent<IapBillValidator>();
        bank.AddComponent<BankController>();
    }

    /// <summary>
    /// The game server's lists, and the prices that the store has for its products.
    /// </summary>
    public static void Serve()
    {
        // gold_100 and kit_1 are bought with cash (0.99 and 4.99). silver_1000 costs 10 gold.
        // vip_7 costs 50 gold and lasts 604800 seconds, which is 7 × 24 × 3600, or 7 days.
        GameData.products = new List<object>
        {
            Product("gold_100", "gold", true, "gold", 100, 0.99f),
            Product("silver_1000", "silver", false, "gold", 10, 0),
            Product("vip_7", "vip", false, "gold", 50, 0, 604800),
            Product("kit_1", "kit", true, "gold", 300, 4.99f),
        };
        // This is one bank offer that gives gold_100 its own price of 120 gold.
        GameData.bankOffersList = new List<object> { new Dictionary<string, object> { { "id", "gold_100" }, { "price", Price("gold", 120) } } };
        GameData.vipsOffersList = new List<object> { new Dictionary<string, object> { { "id", "vip_7" }, { "durationDiff", 10 } } };
        // Setting this flag marks the lists above as received.
        GameData.ServerDataReceived = true;
        // These are the store's prices for three products. kit_1 has no catalog entry.
        UnityPurchasing.Catalog["gold_100"] = 0.99m;
        UnityPurchasing.Catalog["silver_1000"] = 0.49m;
        UnityPurchasing.Catalog["vip_7"] = 0;
    }

    /// <summary>
    /// Products and offers both build their price as a {currency, value} dictionary.
    /// </summary>
    static Dictionary<string, object> Price(string currency, float value)
    {
        return new Dictionary<string, object> { { "currency", currency }, { "value", value } };
    }

    /// <summary>
    /// Every product is active, and its image key is its id.
    /// </summary>
    static Dictionary<string, object> Product(string id, string type, bool forCash, string currency, float value, float cost, int vipSeconds = 0)
    {
        return new Dictionary<string, object>
        {
            { "id", id }, { "type", type }, { "forCash", forCash }, { "isActive", true }, { "image", id }, { "vipSeconds", vipSeconds },
            { "price", Price(currency, value) }, { "costForPlayer", cost }
        };
    }

    public static void Run()
    {
        Host.Clear();
        // The shared event list is cleared so the final line prints only the events from this run.
        AppsFlyer.Events.Clear();
        Load();
        Serve();
        Host.Step(0.1f);
        IStatic bank = StaticType.Bank.Instance();
        bank.AddSubscriber(new Printer("Bank"));
        StaticType.UI.AddSubscriber(new Printer("UI"));
        bank.Reaction(Message.ProfileUpdated);
        // Each item prints its bonus amount with two decimals.
        foreach (PurchasableItem item in ((IBank)bank).Items)
            Console.WriteLine("Bank item {0}: {1}, {2}, active {3}, sale {4}, stock {5}, bonus {6}", item.Name, item.Type, item.PriceString,
                item.IsActive, item.Sale, item.Stock, item.CurrencyBonusContent.Amount.ToString("0.00"));

        // Requests the bank page for the UI, then runs 3 frames so the donation window can open.
        bank.Reaction(Message.DataRequest, DataType.UI, DataKey.GetBankItems, false);
        Host.Frames(3, 0.1f);
        WndDonation window = (WndDonation)ARGUEManager.Window;
        // The selected tab is marked with "*".
        Console.WriteLine("Donation window tabs: {0}", string.Join(", ", window.title.items.Select(i => i.view.GetWidget("Text").Value + (i.view.Selected ? "*" : ""))));
        // Each tab is clicked in turn. Two frames run before its grid is read, and every grid cell
        // must carry an ItemDonation.
        foreach (PanelTitle tab in new[] { window.title })
            for (int i = 0; i < tab.items.Count; i++)
            {
                tab.items[i].view.Perform(TelroNo.PSYViewEvent.Click);
                Host.Frames(2, 0.1f);
                Console.WriteLine("  tab {0}: {1}", tab.items[i].view.GetWidget("Text").Value,
                    string.Join(", ", window.grid.Cast<Transform>().Select(t => t.GetComponent<ItemDonation>()).Select(d => d.view.GetWidget("Text").Value + " " + d.view.GetWidget("Price").Value)));
            }

        IProfile profile = StaticContainer.Profile;
        // With 5 gold and silver_1000 costing 10 gold, the balance cannot cover the next purchase.
        profile.Balance[CurrencyType.Gold].SetAmount(5);
        Buy("silver_1000");
        Host.Frames(2, 0.1f);
        Console.WriteLine("Too little gold opened the {0} page on its {1} tab", ARGUEManager.Current,
            ((WndDonation)ARGUEManager.Window).title.items.Single(i => i.view.Selected).view.GetWidget("Text").Value);
        // 1000 silver covers Tiger's price, and 100 gold covers vip_7's 50.
        profile.Balance[CurrencyType.Silver].SetAmount(1000);
        profile.Balance[CurrencyType.Gold].SetAmount(100);
        Buy("Tiger");
        // The server confirms unit 31 after the Tiger purchase.
        bank.Reaction(Message.DataResponse, DataKey.BuyUnit, new Dictionary<string, int> { { "unitId", 31 } });
        Buy("vip_7");
        // The server confirms the VIP purchase.
        bank.Reaction(Message.DataResponse, DataKey.BuyVip, true);
        // gold_100 is a cash product, so no server response follows it.
        Buy("gold_100");
        // Each event prints its key and its "reason" value.
        Console.WriteLine("AppsFlyer got: {0}", string.Join(", ", AppsFlyer.Events.Select(e => e.Key + " " + e.Value["reason"])));
    }

    static void Buy(string id)
    {
        // First throws if no item has that Name. Units are matched by their name, such as "Tiger",
        // not by their id.
        IUIBankItem item = ((IBank)StaticType.Bank.Instance()).Items.First(i => i.Name == id);
        Console.WriteLine("Buying {0} for {1}", item.Name, item.PriceString);
        StaticType.UI.Instance().Event(Message.BankBuyProductId, item);
    }
}
