/*
 * Base for trigger volumes: when an entering collider maps to a unit collider with IsMine set,
 * Apply runs, and by default it hides the object.
 */
using UnityEngine;
using RENRELOR;

namespace RENRELOR
{
    public abstract class ActionTrigger : MonoBehaviour
    {
        [SerializeField]
        protected Message message = Message.None;

        [SerializeField]
        protected bool disableAfterInteract = true;

        [SerializeField]
        protected float timer = 5f;

        [SerializeField]
        protected float delay = 0.5f;

        protected virtual void OnTriggerEnter(Collider collider)
        {
            ICollider unitCollider = StaticType.CollidersContainer.Instance<ICollidersContainer>().GetCollider(collider);
            if (unitCollider != null && unitCollider.IsMine)
                Apply();
        }

        protected virtual void Apply()
        {
            // With disableAfterInteract false, the object stays active and fires again on each
            // later entry.
            if (!disableAfterInteract)
                return;
            gameObject.SetActive(false);
        }
    }
}
