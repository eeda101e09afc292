namespace RENRELOR
{
    /// <summary>
    /// A tab of a title bar: its badge shows a count, hidden at 0.
    /// </summary>
    public class ItemTab : ARController
    {
        protected override void OnSetup(PSYParams param)
        {
            view.SetWidget("Badge", param.Int, false);
            view.GetWidget("Badge").gameObject.SetActive(param.Int > 0);
        }
    }
}
