/*
 * Adds a short recoil to the camera found among this object's children. It listens to the game
 * manager and subscribes to each created unit's weapon. On every shot it pushes the camera back by
 * effectPoint and widens the FOV by effectFOV for time seconds.
 */
using System.Collections;
using UnityEngine;

namespace RENRELOR
{
    public class CameraEffects : MonoBehaviour, ISubscriber
    {
        [SerializeField]
        private float effectPoint = 2.5f;

        [SerializeField]
        private float effectFOV = 1f;

        [SerializeField]
        private float time = 0.3f;

        private ICamera camera;
        private float shotView;
        private Vector3 shotPosition;

        public string Description
        {
            get
            {
                return "[CameraEffects] " + name;
            }
            set
            {
                name = value;
            }
        }

        public void Reaction(Message message, params object[] parameters)
        {
            switch (message)
            {
                case Message.UnitBattleCreated:
                    parameters.Get<IUnitBehaviour>(0).Weapon.AddSubscriber(this);
                    break;
                case Message.WeaponUsed:
                    StartCoroutine(ShotEffect(time));
                    break;
            }
        }

        /// <summary>
        /// Overlapping shots stack. Each undo compares against the latest recorded values, so two
        /// kicks unwind one at a time when nothing else has moved the camera.
        /// </summary>
        private IEnumerator ShotEffect(float t)
        {
            Transform kicked = camera.Camera.transform;
            Vector3 kick = Vector3.back * effectPoint;
            shotPosition = kicked.localPosition += kick;
            shotView = camera.Camera.fieldOfView += effectFOV;
            yield return new WaitForSeconds(t);
            // What the follow or the zoom has set since stays; only an untouched kick is taken off.
            if (camera.Camera.fieldOfView == shotView) shotView = camera.Camera.fieldOfView -= effectFOV;
            if (kicked.localPosition == shotPosition) shotPosition = kicked.localPosition -= kick;
        }

        private void Start()
        {
            StaticType.GameManager.AddSubscriber(this);
            camera = GetComponentInChildren<ICamera>();
        }

        private void OnDestroy()
        {
            StaticType.GameManager.RemoveSubscriber(this);
        }
    }
}
