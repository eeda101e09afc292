namespace RENRELOR
{
    /// <summary>
    /// A vehicle as the server describes it: in the hangar (bought or not, destroyed in this
    /// battle) and as taken into battle.
    /// </summary>
    public class Unit : IUnitHangar, IUnitBattle
    {
        public Unit(int id, string name, Status status, UnitSettings settings)
        {
            ID = id;
            Name = name;
            Status = status;
            Settings = settings;
            Upgrades = new UnitUpgrades();
        }

        public int ID { get; private set; }
        public string Name { get; private set; }
        public Status Status { get; set; }
        public bool IsDestroyed { get; set; }
        public float SalePercent { get; set; }
        public CurrencyValue CurrentPrice { get; set; }
        public UnitSettings Settings { get; private set; }
        public UnitUpgrades Upgrades { get; private set; }
    }
}
