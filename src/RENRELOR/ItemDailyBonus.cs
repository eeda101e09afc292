using TelroNo;

namespace RENRELOR
{
    /// <summary>
    /// One day in the daily bonus window: the day, the award and its currency; today's is
    /// selected.
    /// </summary>
    public class ItemDailyBonus : ARController
    {
        public ARController button;

        protected override void OnSetup(PSYParams param)
        {
            CurrencyValue award = param.Get<CurrencyValue>();
            view.SetWidget("Day", param.Int, false);
            view.SetWidget("Value", award.Amount, false);
            view.SetWidget("Icon", ARGUETools.LoadSprite("Money", "Money_" + award.Type), false);
            if (param.Get<bool>()) view.SetWidget("Taken", "UI_Taken", false);
            view.isSelectedOnStart = param.Get<bool>(1);
        }
    }
}
