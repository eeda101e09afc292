/*
 * A single shared subscriber reached through Instance; its Description is fixed, assignments to it
 * are dropped, and Reaction takes no action.
 */
namespace RENRELOR
{
    public class BotDispatcher : ISubscriber
    {
        private static readonly BotDispatcher instance = new BotDispatcher();

        public static BotDispatcher Instance { get { return instance; } }

        public string Description { get { return "[BotDispatcher]"; } set { } }

        public void Reaction(Message message, params object[] parameters)
        {
        }
    }
}
