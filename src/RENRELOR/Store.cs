namespace RENRELOR
{
    /// <summary>
    /// The shop: when the player lacks money it offers the bank page of that currency.
    /// </summary>
    public class Store : StaticBehaviour, IStore
    {
        public override StaticType StaticType { get { return StaticType.Store; } }

        public CurrencyValue Missing { get; private set; }

        public void NotEnoughMoney(CurrencyValue missing)
        {
            Missing = missing;
            Event(Message.DataRequest, DataType.UI, DataKey.GetBankItems, true, missing.Type == CurrencyType.Gold ? DonationType.Gold : DonationType.Silver);
        }
    }
}
