/*
 * Builds the in-game bank catalog and runs both soft-currency and real-money purchases, the latter
 * through Unity IAP. UpdateProducstData rebuilds the item list from discounted hangar units and
 * from the server's product, offer and VIP offer lists. The first ProfileUpdated message starts
 * store initialization, and OnInitialized then matches store products to items by string ID,
 * putting in localized prices or deactivating items. Buy requests arrive as messages in Reaction:
 * soft-currency buys go to the server, and cash buys go to the store, whose receipts pass through
 * IapBillValidator before OnPurchased or OnDeclined confirms them. The class subscribes to UI,
 * DataHandler and SceneManager, and its own Event sends messages to its own subscriber list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Debug = UnityEngine.Debug;

namespace RENRELOR
{
    /// <summary>
    /// Registered in StaticContainer under StaticType.Bank from Awake and kept across scene loads.
    /// It takes messages in through Reaction and sends them out through Event.
    /// </summary>
    public class BankController : MonoBehaviour, IBank, IStoreListener, IStatic, ISender, ISubscriber
    {
        #region Constants && Variables

        /// <summary>
        /// Set only in OnInitialized. Together with extensionProvider it makes IsInitialized true,
        /// which gates store purchases, availability checks and catalog rebuilds.
        /// </summary>
        private IStoreController storeController;
        private IExtensionProvider extensionProvider;
        /// <summary>
        /// Fetched from the same GameObject in InitializePurchasing. ProcessPurchase hands it the
        /// purchased product, and its validated and declined events lead to OnPurchased and
        /// OnDeclined.
        /// </summary>
        private IapBillValidator iapValidator;
        private IProfile profile;

        /// <summary>
        /// The single backing list for Items, SaleItems and the availability checks.
        /// UpdateProducstData clears and refills it, so entries set in the inspector are replaced
        /// on the first rebuild.
        /// </summary>
        [SerializeField] private List<PurchasableItem> itemsList = new List<PurchasableItem>();

        /// <summary>
        /// Set by a successful BuyVip response and read on LoadMapComplete, so the hangar layout is
        /// requested once after the reload.
        /// </summary>
        private bool vipBought;
        private bool isInitializedWebGl;
        /// <summary>
        /// Maps a unit ID to its sale item so one rebuild never adds the same unit twice. It is
        /// cleared together with itemsList.
        /// </summary>
        private Dictionary<int, PurchasableItem> unitItems;

        /// <summary>
        /// Starts with an empty delegate, so raising it from OnPurchased works even when nothing
        /// has subscribed.
        /// </summary>
        public event Action<IapPayment> OnPurchasedEvent = delegate { };

        #endregion
        #region Methods

        private Dictionary<int, PurchasableItem> UnitItems
        {
            get
            {
                if (unitItems == null)
                    unitItems = new Dictionary<int, PurchasableItem>();

                return unitItems;
            }
        }

        /// <summary>
        /// True when at least one non-null, active item has the given type. GetBankItems uses it to
        /// skip opening a filtered donation page that would show nothing.
        /// </summary>
        public bool TypeExists(DonationType type)
        {
            return Items.Where(x => x != null && x.Type == type && x.IsActive).Count() > 0;
        }

        /// <summary>
        /// Counts only active items, so a list holding nothing but inactive items also reports
        /// empty.
        /// </summary>
        public bool Empty
        {
            get { return Items.Where(x => x != null && x.IsActive).Count() == 0; }
        }

        /// <summary>
        /// Builds a new array from itemsList on each call. Resizing or reassigning the array leaves
        /// the catalog unchanged.
        /// </summary>
        public IUIBankItem[] Items
        {
            get
            {
                return itemsList.ToArray();
            }
        }

        /// <summary>
        /// Registering in Awake lets other components find the bank in their Start.
        /// DontDestroyOnLoad keeps it alive through the loading scene used after a VIP purchase.
        /// </summary>
        private void Awake()
        {
            SaveInstance();
            DontDestroyOnLoad(this);
        }

        // Use this for initialization
        void Start()
        {
            // Listens to these three senders and also adds DataHandler and UI as its own
            // subscribers, so messages from Event reach them.
            RENRELOR.StaticType.UI.AddSubscriber(this);
            RENRELOR.StaticType.DataHandler.AddSubscriber(this);
            RENRELOR.StaticType.SceneManager.AddSubscriber(this);

            AddSubscriber(RENRELOR.StaticType.DataHandler.Instance());
            AddSubscriber(RENRELOR.StaticType.UI.Instance());

            StartCoroutine(Init());
        }


        IEnumerator Init()
        {
            // Polls every 0.2 seconds until GameData.ServerDataReceived is true, then the
            // coroutine ends.
            while (!GameData.ServerDataReceived)
            {
                yield return new WaitForSeconds(0.2f);
            }
        }

        //-------------------------------------------------------  

        void AddUnitItem(IUnitHangar unit)
        {
            // Skips units that are not discounted or are already bought. SalePercent acts as a
            // fraction of the price (see the price computation below).
            if (unit.SalePercent <= 0 || unit.Status == Status.Bought)
                return;

            // A second unit with an ID already in UnitItems is ignored until the next rebuild
            // clears the map.
            if (UnitItems.ContainsKey(unit.ID))
                return;

            PurchasableItem abUnitItem = new PurchasableItem();
            abUnitItem.SetName(unit.Name);
            abUnitItem.SetSpriteName("prem_tank_" + unit.ID);
            abUnitItem.SetType(DonationType.Units);
            // Sale price = amount minus amount times SalePercent, truncated to int. For example,
            // an amount of 1000 with SalePercent 0.25 gives (int)(1000 - 250) = 750.
            abUnitItem.SetPriceValue(unit.CurrentPrice.Type, (int)(unit.CurrentPrice.Amount - unit.CurrentPrice.Amount * unit.SalePercent));
            // The undiscounted amount is kept as the bonus content, for example 1000 beside the
            // sale price of 750.
            abUnitItem.SetCurrencyBonusContent(unit.CurrentPrice.Type, unit.CurrentPrice.Amount);
            abUnitItem.SetUnitID(unit.ID);
            abUnitItem.SetSale(true);

            this.itemsList.Add(abUnitItem);

            this.UnitItems.Add(unit.ID, abUnitItem);
        }

        /// <summary>
        /// Returns at once once the store is initialized, so later calls keep the list and the
        /// localized prices that OnInitialized wrote. Before that, it rebuilds unit items first and
        /// then one item per server product. Offers and VIP offers only change products whose IDs
        /// match theirs.
        /// </summary>
        public void UpdateProducstData()
        {
            if (IsInitialized)
                return;

            // Both collections are cleared together so that UnitItems always mirrors the unit
            // entries in itemsList.
            itemsList.Clear();
            UnitItems.Clear();

            for (int i = 0; i < StaticContainer.MainData.HangarUnits.Length; i++)
            {
                AddUnitItem(StaticContainer.MainData.HangarUnits[i]);
            }

            // Each offer entry is read as a string-keyed dictionary. Offers are keyed by id, so
            // Dictionary.Add throws on a repeated id or on an entry with no id (null key).
            List<object> BankOffers = GameData.bankOffersList;
            Dictionary<string, BankOffers> dictOffers = new Dictionary<string, BankOffers>();
            if (BankOffers != null)
            {
                for (int i = 0; i < BankOffers.Count; i++)
                {
                    BankOffers dectription = new BankOffers();

                    Dictionary<string, object> rates = BankOffers[i] as Dictionary<string, object>;

                    if (rates.ContainsKey("id"))
                    {
                        dectription.stringID = rates["id"] as String;
                    }
                    if (rates.ContainsKey("price"))
                    {
                        Dictionary<string, object> price = rates["price"] as Dictionary<string, object>;
                        if (price.ContainsKey("currency") && price.ContainsKey("value"))
                        {
                            // Any currency string other than "gold" gives Silver. The amount goes
                            // through float.Parse on the value's text, which uses the current
                            // culture.
                            CurrencyType type = CurrencyType.Silver;
                            if ((price["currency"] as string) == "gold")
                                type = CurrencyType.Gold;
                            if ((price["currency"] as string) == "silver")
                                type = CurrencyType.Silver;
                            float amount = float.Parse(price["value"].ToString());
                            dectription.price = new CurrencyValue(type, amount);

                        }
                    }

                    // Offers are later found by product string ID, so only offers sharing an ID
                    // with a product have any effect.
                    dictOffers.Add(dectription.stringID, dectription);
                }
            }

            // Only entries that have both id and durationDiff are kept. durationDiff is parsed as
            // an int and later compared with vipSeconds converted to days.
            List<object> Vips = GameData.vipsOffersList;
            Dictionary<string, VipOffer> dictVips = new Dictionary<string, VipOffer>();
            if (Vips != null)
            {
                for (int i = 0; i < Vips.Count; i++)
                {
                    Dictionary<string, object> rates = Vips[i] as Dictionary<string, object>;

                    if (rates.ContainsKey("id") && rates.ContainsKey("durationDiff"))
                    {
                        dictVips.Add(rates["id"] as String, new VipOffer(rates["id"] as String, int.Parse(rates["durationDiff"].ToString())));

                    }
                }
            }

            // Every product field is optional: a missing key leaves the ProductDonateCatalog
            // default. The (bool) casts need boxed booleans and throw on any other type.
            List<object> listRates = GameData.products;
            Dictionary<string, ProductDonateCatalog> dictRates = new Dictionary<string, ProductDonateCatalog>();
            if (listRates != null)
            {
                for (int i = 0; i < listRates.Count; i++)
                {
                    ProductDonateCatalog product = new ProductDonateCatalog();
                    Dictionary<string, object> rates = listRates[i] as Dictionary<string, object>;
                    if (rates.ContainsKey("id"))
                    {
                        product.stringID = rates["id"] as String;
                    }
                    if (rates.ContainsKey("forCash"))
                    {
                        product.forCash = (bool)rates["forCash"];
                    }

                    if (rates.ContainsKey("type"))
                    {
                        // The server type string is mapped by ParsDonationType, where unknown
                        // strings become Units.
                        product.donationType = ParsDonationType(rates["type"].ToString());
                    }
                    if (rates.ContainsKey("image"))
                    {
                        product.image = rates["image"].ToString();
                    }
                    if (rates.ContainsKey("isActive"))
                    {
                        product.isActive = (bool)rates["isActive"];
                    }
                    if (rates.ContainsKey("vipSeconds"))
                    {
                        product.vipSeconds = int.Parse(rates["vipSeconds"].ToString());
                    }
                    if (rates.ContainsKey("price"))
                    {
                        Dictionary<string, object> price = rates["price"] as Dictionary<string, object>;
                        if (price.ContainsKey("currency") && price.ContainsKey("value"))
                        {
                            CurrencyType type = CurrencyType.Silver;
                            if ((price["currency"] as string) == "gold")
                                type = CurrencyType.Gold;
                            if ((price["currency"] as string) == "silver")
                                type = CurrencyType.Silver;
                            float amount = float.Parse(price["value"].ToString());
                            product.price = new CurrencyValue(type, amount);

                        }
                    }

                    // The bonus price is read only when showBonusPrice is present and true.
                    // Otherwise bonusPrice keeps its default.
                    if (rates.ContainsKey("showBonusPrice"))
                    {
                        product.showBonusPrice = (bool)rates["showBonusPrice"];

                        if (product.showBonusPrice && rates.ContainsKey("bonusPrice"))
                        {
                            Dictionary<string, object> bPrice = rates["bonusPrice"] as Dictionary<string, object>;
                            if (bPrice.ContainsKey("currency") && bPrice.ContainsKey("value"))
                            {
                                CurrencyType type = CurrencyType.Silver;
                                if ((bPrice["currency"] as string) == "gold")
                                    type = CurrencyType.Gold;
                                else if ((bPrice["currency"] as string) == "silver")
                                    type = CurrencyType.Silver;
                                float amount = float.Parse(bPrice["value"].ToString());
                                product.bonusPrice = new CurrencyValue(type, amount);
                            }
                        }
                    }

                    if (rates.ContainsKey("stock"))
                    {
                        product.stock = (bool)rates["stock"];
                    }

                    if (rates.ContainsKey("costForPlayer"))
                    {
                        product.costForPlayer = float.Parse(rates["costForPlayer"].ToString());
                    }

                    // Products are keyed by ID, so a repeated product ID throws here just as a
                    // repeated offer ID does.
                    dictRates.Add(product.stringID, product);
                }
            }

            Dictionary<string, object> soc = GameData.socialPrices;
            // Soft-currency products get their server price as the price to pay. Cash products get
            // the server price as the content granted, plus a "USD" display price from
            // costForPlayer that OnInitialized later replaces with the store's localized price.
            foreach (var prodDon in dictRates)
            {
                PurchasableItem item = new PurchasableItem();
                ProductDonateCatalog data = prodDon.Value;
                item.SetStringID(data.stringID);
                item.vipSeconds = data.vipSeconds;
                item.SetName(data.stringID);
                item.SetSpriteName(data.image);
                item.ForCash = data.forCash;
                item.IsActive = data.isActive;
                item.SetType(data.donationType);
                if (!data.forCash)
                {
                    item.SetPriceValue(data.price.Type, data.price.Amount);
                }
                else
                {
                    item.SetCurrencyContent(data.price.Type, data.price.Amount);
                    item.SetPriceValueString("USD", data.costForPlayer);
                }

                item.ForCash = data.forCash;
                item.IsActive = data.isActive;
                item.SetSale(data.showBonusPrice);

                // This bonus content is set on every product, and a matching offer or VIP offer
                // below overwrites it.
                item.SetCurrencyBonusContent(data.bonusPrice.Type, data.bonusPrice.Amount);
                // An offer turns off the sale flag, marks the item as stock, and sets the bonus to
                // the fraction gained over the normal content. For example, content 100 with an
                // offer of 150 gives (150 - 100) / 100 = 0.5. Content of 0 makes this float
                // division give infinity or NaN instead of throwing.
                if (dictOffers.ContainsKey(item.StringID))
                {
                    item.SetSale(false);
                    item.SetStock(true);
                    item.SetCurrencyStockPrice(dictOffers[item.StringID].price.Type, dictOffers[item.StringID].price.Amount);
                    float bonus = (dictOffers[item.StringID].price.Amount - item.CurrencyContent.Amount) / item.CurrencyContent.Amount;
                    item.SetCurrencyBonusContent(dictOffers[item.StringID].price.Type, bonus);
                }
                // When an ID matches both an offer and a VIP offer, this branch runs last, so its
                // stock price and bonus are the ones kept. The stock price holds the VIP duration
                // under CurrencyType.Exp.
                if (dictVips.ContainsKey(item.StringID))
                {
                    item.SetStock(true);
                    item.SetDurationDiff(dictVips[item.StringID].Duration);
                    item.SetCurrencyStockPrice(CurrencyType.Exp, dictVips[item.StringID].Duration);
                    // The bonus is the extra days over the product's days. With vipSeconds 604800
                    // (7 days) and Duration 14, the result is (14 - 7) / 7 = 1. With Duration 10,
                    // it is 3 / 7, about 0.43.
                    float bonus = ((dictVips[item.StringID].Duration) - (item.vipSeconds / 86400f)) / (item.vipSeconds / 86400f);
                    item.SetCurrencyBonusContent(CurrencyType.Exp, bonus);
                }

                // Product items are appended after the unit items, so unit items always come first
                // in the list.
                itemsList.Add(item);
            }
        }

        /// <summary>
        /// Collects stock items and all unit items in list order, then copies them into a new array
        /// of exactly that size.
        /// </summary>
        public IUIBankItem[] SaleItems
        {
            get
            {
                List<IUIBankItem> saleItemsList = new List<IUIBankItem>();
                for (int i = 0; i < itemsList.Count; i++)
                {
                    if (itemsList[i].Stock || itemsList[i].Type == DonationType.Units)
                    {
                        saleItemsList.Add(itemsList[i]);

                    }
                }

                IUIBankItem[] items = new IUIBankItem[saleItemsList.Count];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = saleItemsList[i];
                }
                return items;
            }
        }

        public bool IsEmpty { get { return false; } }

        public StaticType StaticType
        {
            get { return RENRELOR.StaticType.Bank; }
        }

        /// <summary>
        /// Registers this component under StaticType.Bank, and DeleteInstance sets that slot back
        /// to null.
        /// </summary>
        public void SaveInstance()
        {
            StaticContainer.Set(this.StaticType, this);
        }

        /// <summary>
        /// Undoes the DataHandler subscription in both directions and clears the registry slot.
        /// OnDestroy calls this first and then also removes the UI and SceneManager links.
        /// </summary>
        public void DeleteInstance()
        {
            RENRELOR.StaticType.DataHandler.RemoveSubscriber(this);
            RemoveSubscriber(RENRELOR.StaticType.DataHandler.Instance());
            StaticContainer.Set(this.StaticType, null);
        }

        public string Description
        {
            get { return "[Bank] " + this.name; }
            // Setting Description renames the GameObject, and the getter reads it back with the
            // "[Bank] " prefix.
            set { this.name = value; }
        }

        private List<ISubscriber> subscribers;

        public List<ISubscriber> Subscribers
        {
            get
            {
                if (subscribers == null) { subscribers = new List<ISubscriber>(); }
                return subscribers;
            }
        }

        /// <summary>
        /// Duplicates are ignored, so each subscriber gets every message only once.
        /// </summary>
        public void AddSubscriber(ISubscriber subscriber)
        {
            if (Subscribers.Contains(subscriber)) { return; }
            Subscribers.Add(subscriber);
        }

        public void RemoveSubscriber(ISubscriber subscriber)
        {
            Subscribers.Remove(subscriber);
        }

        /// <summary>
        /// Delivers the message synchronously, in order of registration, so every subscriber's
        /// Reaction has run before Event returns.
        /// </summary>
        public void Event(Message message, params object[] _parameters)
        {
            for (int i = 0; i < Subscribers.Count; i++)
            {
                Subscribers[i].Reaction(message, _parameters);
            }
        }
        public void Reaction(Message message, params object[] parameters)
        {
            IProfile profile = null;
            switch (message)
            {
                // After a successful VIP purchase the game reloads. The first map load afterwards
                // requests the hangar page and clears the flag so later loads do not.
                case Message.LoadMapComplete:
                    if (vipBought)
                    {
                        Event(Message.LayoutRequest, ARPage.Hangar);
                        vipBought = false;
                    }
                    break;
                // A buy request from the UI. Items without a StringID are ignored.
                case Message.BankBuyProductId:
                    IUIBankItem item = parameters.Get<IUIBankItem>(0);
                    if (item != null && item.StringID != null)
                    {
                        profile = StaticContainer.Get<IProfile>(RENRELOR.StaticType.Profile);
                        // The shortfall is written into the result of Clone rather than into
                        // item.Price. For example, a price of 500 gold with a balance of 320
                        // reports a shortfall of 180 to the store's NotEnoughMoney.
                        CurrencyValue donate = item.Price.Clone();
                        if (!item.ForCash)
                        {
                            if (!profile.Balance.Enough(donate))
                            {
                                donate.SetAmount(donate.Amount - profile.Balance[donate.Type].Amount);
                                RENRELOR.StaticType.Store.Instance<IStore>().NotEnoughMoney(donate);
                                break;
                            }
                            // The UI is locked before the server call. The BuyVip response below
                            // and the store callbacks send the matching unlock.
                            Event(Message.LockUI, true);
                            if (item.Type == DonationType.Units)
                            {
                                // Unit purchases go out as a BuyUnit event with the unit ID, and
                                // the server's answer returns here as DataResponse BuyUnit.
                                PSYGUI.Event(PSYEvent.BuyUnit, PSYTools.ToParam(item.UnitID));
                            }
                            else
                            {
								// Every soft-currency item that is not a unit is bought through
								// the VIP server request.
								BuyVip (item.StringID);
							}
                        }
                        else
                        {
                            // Cash items lock the UI and go to the store. The result comes back
                            // through ProcessPurchase or OnPurchaseFailed.
                            Event(Message.LockUI, true);
                            BuyProductId(item.StringID);
                        }
                    }
                    break;
                case Message.DataResponse:
                    DataKey response = parameters.Get<DataKey>(0);
                    bool result = false;
                    switch (response)
                    {
                        case DataKey.BuyVip:
                            Event(Message.LockUI, false);
                            result = parameters.Get<bool>(0);
                            if (result)
                            {
                                // A successful VIP purchase reloads through the loading scene,
                                // after which the hangar is shown.
                                vipBought = true;
                                // The component survives this scene change because of
                                // DontDestroyOnLoad, so vipBought is still set when
                                // LoadMapComplete arrives.
                                Loading.GoToLoadingScene();
                            }
                            break;
                        // Both selling and buying a unit trigger a rebuild when that unit is still
                        // discounted. The rebuild drops bought units because AddUnitItem skips
                        // them, but it does nothing once the store is initialized.
                        case DataKey.SellUnit:
                        case DataKey.BuyUnit:

                            int unitId = -1;
                            Dictionary<string, int> res = parameters.Get<Dictionary<string, int>>(0);
                            if (res != null && res.ContainsKey("unitId"))
                            {
                                res.TryGetValue("unitId", out unitId);

                                IUnitHangar unit = StaticContainer.MainData.GetUnitHangar(unitId);
                                if (unit != null)
                                {
                                    if (unit.SalePercent > 0)
                                    {
                                        Debug.Log("TF: BankController: case DataKey.BuyUnit:: -> UpdateProducstData()");
                                        UpdateProducstData();
                                    }
                                }
                            }
                            break;
                    }
                    break;
                // The catalog is built before store initialization starts, because OnInitialized
                // matches store products against itemsList. Store initialization is started only
                // while storeController is still null.
                case Message.ProfileUpdated:
                    Debug.Log("TF: BankController: case Message.ProfileInited: -> UpdateProducstData()");
                    UpdateProducstData();
                    if (storeController == null)
                    {
                        InitializePurchasing();
                    }
                    break;
                // A UI request for bank items does nothing before the store is initialized. When
                // the bool flag is true, it opens a donation page filtered to one type, and only
                // if that type has active items. Otherwise it opens the unfiltered page.
                case Message.DataRequest:
                    if (parameters.Get<DataType>(0) == DataType.UI)
                    {
                        DataKey dataKey = parameters.Get<DataKey>(0);

                        switch (dataKey)
                        {
                            case DataKey.GetBankItems:
                                if (!IsInitialized)
                                    break;

                                if (parameters.Get<bool>(0))
                                    if (!TypeExists(parameters.Get<DonationType>(0)))
                                        break;

								DonationType donateType = parameters.Get<DonationType>(0);
								if (parameters.Get<bool>(0))
									ARGUEManager.Layout(ARPage.Donation, PSYParams.New(donateType));
								else
									ARGUEManager.Layout(ARPage.Donation, (PSYParams)null);
                                break;
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Sends a server request that carries the product code as a key and value pair. The answer
        /// arrives in Reaction as DataResponse BuyVip.
        /// </summary>
        public void BuyVip(string productID)
        {
            Event(Message.DataRequest, DataType.Server, DataKey.BuyVip, "productCode", productID);
        }

        /// <summary>
        /// Does nothing before the store is initialized. An unknown or unavailable product is only
        /// logged.
        /// </summary>
        public void BuyProductId(string productId)
        {
            if (IsInitialized)
            {
                Product product = storeController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    storeController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("TF: BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
        }


        /// <summary>
        /// Requires an IapBillValidator on the same GameObject. Every product in ProductDatabase is
        /// registered with its per-store ID overrides. UnityPurchasing.Initialize works
        /// asynchronously and finishes in OnInitialized or OnInitializeFailed.
        /// </summary>
        private void InitializePurchasing()
        {
            if (IsInitialized) return;

            iapValidator = gameObject.GetComponent<IapBillValidator>();
            iapValidator.onPurchaseValidatedEvent += OnPurchased;
            iapValidator.onPurchaseDeclinedEvent += OnDeclined;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            List<TelronoProduct> products = ProductDatabase.GetProducts();
            foreach (TelronoProduct p in products)
            {
                IDs ids = new IDs();
                foreach (StoreSpecificId id in p.IdOverrides)
                {
                    // Each override maps a store-specific product ID to the store's name as text.
                    ids.Add(id.Id, id.Store.ToString());
                }
                builder.AddProduct(p.Id, p.Type, ids);
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public bool IsInitialized { get { return storeController != null && extensionProvider != null; } }

        /// <summary>
        /// For each store product, finds the first item with the same StringID. Soft-currency
        /// Premium items are left untouched. Any other match stays active only if it was already
        /// active and the store product is available and enabled, in which case its display price
        /// becomes the store's localized price and currency. It then tells subscribers the bank is
        /// ready.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("TF: BankController.UnityPurchasing.Initialize(this, builder);.OnInitialized: PASS");

            storeController = controller;
            extensionProvider = extensions;

            PurchasableItem abItem = null;

            foreach (Product product in storeController.products.all)
            {
                for (int j = 0; j < itemsList.Count; j++)
                {
                    abItem = itemsList[j];
                    if (abItem.StringID == product.definition.id)
                    {
                        if (abItem.Type != DonationType.Premium || abItem.ForCash)
                        {
                            if (product.availableToPurchase && product.definition.enabled && abItem.IsActive)
                            {
                                abItem.IsActive = true;
                                itemsList[j].SetPriceValueString(product.metadata.isoCurrencyCode, (float)product.metadata.localizedPrice);
                            }
                            else
                            {
                                abItem.IsActive = false;
                            }
                        }
                        // Stops at the first matching item, so a later item with the same ID keeps
                        // its earlier price and state.
                        break;
                    }
                }
            }

            Event(Message.OnBankIAPInitialized);
        }

        /// <summary>
        /// Maps server type strings to donation types. For example, "kit" gives Actions, and any
        /// unlisted string such as "coins" gives Units.
        /// </summary>
        private DonationType ParsDonationType(string fromServer)
        {
            switch (fromServer)
            {
                case "vip":
                    return DonationType.Premium;
                case "gold":
                    return DonationType.Gold;
                case "silver":
                    return DonationType.Silver;
                case "kit":
                    return DonationType.Actions;
                default: return DonationType.Units;
            }
        }



        /// <summary>
        /// On failure, deactivates every item except soft-currency Premium ones, which includes
        /// unit items and soft gold and silver products.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("TF: BankController.OnInitializeFailed InitializationFailureReason:" + error);

            for (int j = 0; j < itemsList.Count; j++)
            {
                if (itemsList[j].Type != DonationType.Premium || itemsList[j].ForCash)
                {
                    Debug.LogError("TF: BankController DISABLED: productID:" + itemsList[j].StringID);
                    itemsList[j].IsActive = false;
                }
            }
        }

        /// <summary>
        /// Hands the product to the validator only after server data has arrived. Returning Pending
        /// keeps the store transaction open until OnPurchased or OnDeclined calls
        /// ConfirmPendingPurchase.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Debug.Log(string.Format("TF: ProcessPurchase: Product: '{0}'", args.purchasedProduct.definition.storeSpecificId));

            if (GameData.ServerDataReceived)
            {
                Debug.Log("TF: ProcessPurchase; GameData.ServerDataReceived: TRUE ");
                iapValidator.onPurchasedCallback(args.purchasedProduct);
            }

            else
                Debug.Log("TF: ProcessPurchase; GameData.ServerDataReceived: FALSE ");

            return PurchaseProcessingResult.Pending;
        }

        /// <summary>
        /// Unlocks the UI and sends a tracking event with the price, currency, product ID and
        /// failure reason.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Event(Message.LockUI, false);

            Debug.Log(string.Format("TF: OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

            // Trackers & Loggers
            IAppsFlyerImpl afTracker = RENRELOR.StaticType.AppsFlyer.Instance<IAppsFlyerImpl>();
            string afEvent = "purchase_failed";

            // Set the af trackers parameters
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("af_price", product.metadata.localizedPrice.ToString());
            eventValues.Add("af_currency", product.metadata.isoCurrencyCode);
            eventValues.Add("af_content_id", product.definition.id);
            eventValues.Add("reason", failureReason.ToString());

            afTracker.TrackRichEvent(afEvent, eventValues);
        }

        /// <summary>
        /// Confirms the pending purchase first so the store finishes the transaction. It then saves
        /// the profile to the server, raises OnPurchasedEvent, and records tracking and analytics.
        /// The analytics hit uses the receipt as the transaction ID and a quantity of 1.
        /// </summary>
        private void OnPurchased(IapPayment iapPayment)
        {
            Event(Message.LockUI, false);
            storeController.ConfirmPendingPurchase(iapPayment.product);

            string productIdInfo = iapPayment.product.definition.id;
            decimal productPrice = iapPayment.product.metadata.localizedPrice;
            string productCurrencyCode = iapPayment.product.metadata.isoCurrencyCode;


            Debug.Log("TF: Purchase OK: " + productIdInfo);
            Debug.Log("TF: Receipt: " + iapPayment.receipt);
            Debug.Log(string.Format("{0} has been purchased.", iapPayment.product.metadata.localizedTitle));

            ProfileInfo.SaveToServer();

            OnPurchasedEvent(iapPayment);

            // Trackers & Loggers
            IAppsFlyerImpl afTracker = RENRELOR.StaticType.AppsFlyer.Instance<IAppsFlyerImpl>();
            string afEvent = "af_purchase";

            // Set the af trackers parameters
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("af_revenue", productPrice.ToString());
            eventValues.Add("af_currency", productCurrencyCode);
            eventValues.Add("af_content_id", productIdInfo);

            afTracker.TrackRichEvent(afEvent, eventValues);

            GoogleAnalyticsWrapper.LogItem(new ItemHitBuilder()
                    .SetTransactionID(iapPayment.receipt) // Transaction ID.
                    .SetSKU(productIdInfo)           // SKU.
                    .SetName(iapPayment.product.metadata.localizedTitle)   // Product name.
                    .SetPrice(Convert.ToDouble(productPrice))                 // Product price.
                    .SetQuantity(1)                  // Product quantity
                    .SetCurrencyCode(productCurrencyCode));  // Currency code.
        }

        /// <summary>
        /// A declined receipt is also confirmed, which closes the store transaction. It unlocks the
        /// UI and records a "purchase_not_validated" tracking event.
        /// </summary>
        private void OnDeclined(IapPayment iapPayment)
        {
            Event(Message.LockUI, false);
            storeController.ConfirmPendingPurchase(iapPayment.product);
            Debug.Log("TF: Purchase failed: " + iapPayment.product.definition.id);

            // Trackers & Loggers
            IAppsFlyerImpl afTracker = RENRELOR.StaticType.AppsFlyer.Instance<IAppsFlyerImpl>();
            string afEvent = "purchase_not_validated";

            // Set the af trackers parameters
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("af_price", iapPayment.product.metadata.localizedPrice.ToString());
            eventValues.Add("af_currency", iapPayment.product.metadata.isoCurrencyCode);
            eventValues.Add("af_content_id", iapPayment.product.definition.id);


            afTracker.TrackRichEvent(afEvent, eventValues);
        }

        /// <summary>
        /// Maps Gold to Gold and Silver to Silver, and any other currency to Actions (for example,
        /// Exp gives Actions). Returns true if any active item has that type, and always false
        /// before the store is initialized.
        /// </summary>
        public bool AvailabilityCheckDonationType(CurrencyType currencyType)
        {
            if (!IsInitialized)
                return false;

            DonationType donationType = DonationType.Actions;

            if (currencyType == CurrencyType.Gold)
                donationType = DonationType.Gold;
            else if (currencyType == CurrencyType.Silver)
                donationType = DonationType.Silver;

            for (int i = 0; i < itemsList.Count; i++)
            {
                if (itemsList[i].Type == donationType && itemsList[i].IsActive)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Calls DeleteInstance and then removes the UI and SceneManager links in both directions,
        /// so no sender keeps calling a destroyed component.
        /// </summary>
        void OnDestroy()
        {
            DeleteInstance();
            RENRELOR.StaticType.UI.RemoveSubscriber(this);
            RENRELOR.StaticType.DataHandler.RemoveSubscriber(this);
            RENRELOR.StaticType.SceneManager.RemoveSubscriber(this);

            RemoveSubscriber(RENRELOR.StaticType.UI.Instance());
            RemoveSubscriber(RENRELOR.StaticType.DataHandler.Instance());
        }

        #endregion
    }
}
