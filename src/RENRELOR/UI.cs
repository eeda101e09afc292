namespace RENRELOR
{
    /// <summary>
    /// The UI service: it shows the window that a layout request asks for, and what the player picks
    /// in a window reaches its subscribers as events.
    /// </summary>
    public class UI : StaticBehaviour, IUI
    {
        public override StaticType StaticType { get { return StaticType.UI; } }

        public bool IsSteam { get; set; }
        public PSYWindow? Window { get; private set; }
        public bool ListenerEnabled { get; private set; } = true;

        public override void Reaction(Message message, params object[] parameters)
        {
            if (message == Message.LayoutRequest && parameters.Length > 0 && parameters[0] is PSYWindow) Window = (PSYWindow)parameters[0];
        }

        public void EnableListener(bool value)
        {
            ListenerEnabled = value;
        }
    }
}
