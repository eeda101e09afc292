namespace RENRELOR
{
    /// <summary>
    /// The shop: when the player lacks money it offers the bank page of that currency.
    /// </summary>
    public class Store : StaticBehaviour, IStore
    {
        public override StaticType StaticType { get { return StaticType.Store; } }

        void Start()
        {
            AddSubscriber(StaticType.Bank.Instance());
        }

        public void NotEnoughMoney(CurrencyValue missing)
        {
            Event(Message.DataRequest, DataType.UI, DataKey.GetBankItems, true, missing.Type == CurrencyType.Gold ? DonationType.Gold : DonationType.Silver);
        }
    }
}
