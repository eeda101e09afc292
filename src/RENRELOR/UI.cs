namespace RENRELOR
{
    /// <summary>
    /// The UI service: what the player picks in a window reaches its subscribers as events.
    /// </summary>
    public class UI : StaticBehaviour, IUI
    {
        public override StaticType StaticType { get { return StaticType.UI; } }

        public bool IsSteam { get; set; }
        public bool ListenerEnabled { get; private set; } = true;

        public void EnableListener(bool value)
        {
            ListenerEnabled = value;
        }
    }
}
