using TelroNo;

namespace RENRELOR
{
    /// <summary>
    /// One bank offer in the donation window: its name, picture and price; its button buys it.
    /// </summary>
    public class ItemDonation : ARController
    {
        public ARController button;
        private IUIBankItem content;

        protected override void OnSetup(PSYParams param)
        {
            content = param.Get<IUIBankItem>();
            view.SetWidget("Text", content.Name, false);
            view.SetWidget("Icon", ARGUETools.LoadSprite("Donation", content.SpriteName), false);
            view.SetWidget("Price", content.PriceString, false);
            if (!content.IsActive) view.Disable(false);
        }

        protected override void OnChildClick(PSYViewEventArgs e)
        {
            if (e.controller == button)
            {
                StaticType.UI.Instance().Event(Message.BankBuyProductId, content);
                return;
            }
            base.OnChildClick(e);
        }
    }
}
