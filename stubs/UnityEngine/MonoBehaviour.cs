// Stand-in for Unity's MonoBehaviour: its messages are called by the Host.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
            b.awoken = false;
            b.started = false;
            return b;
        }
    }
}
