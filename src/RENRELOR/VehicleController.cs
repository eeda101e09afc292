/*
 * Init must run before the first Update, which calls the aiming component that Init creates, and
 * before Team or Settings are read, since both go through Data. Init lays the parts out as a
 * parent chain, pairs the hull collider with this controller in the colliders container, and
 * subscribes the aiming component to the HP system sender. Event and AddSubscriber use a third
 * sender of their own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// The tank in battle, made by GameManager.CreateVehicle from its TankData: a hull with a
    /// turret, cannon, cannon end, shot point and camera point, a collider known to the
    /// CollidersContainer, its aiming (run each frame) and sight, and HP system and weapon senders.
    /// The own vehicle has a layer of its own, so that the camera's ray passes through it.
    /// </summary>
    public class VehicleController : MonoBehaviour, IUnitBehaviour
    {
        public const int VehicleLayer = 8;
        public const int OwnVehicleLayer = 9;

        private readonly Sender hpSystem = new Sender();
        private readonly Sender weapon = new Sender();
        private readonly Sender sender = new Sender();
        private AimingBehaviour aimingBehaviour;
        private Aimer aimer;

        public TankData Data { get; private set; }
        public bool IsMine { get; private set; }
        public bool IsBot { get; set; }
        public bool IsDetected { get; set; } = true;
        public bool Marked { get; private set; }
        public int Team { get { return Data.teamId; } }
        public UnitSettings Settings { get { return Data.settings; } }
        public IUnitBattle UnitBattle { get { return Data.unitBattle; } }
        public bool IsAvailable { get { return isActiveAndEnabled; } }
        public Transform Transform { get { return transform; } }
        public Transform Turret { get; private set; }
        public Transform Cannon { get; private set; }
        public Transform CannonEnd { get; private set; }
        public Transform ShotPoint { get; private set; }
        public Transform CameraPoint { get; private set; }
        /// <summary>
        /// 1 &lt;&lt; 8 is 256, a mask of layer 8 alone, so the own vehicle on layer 9 never
        /// matches.
        /// </summary>
        public int EnemyLayerMask { get { return 1 << VehicleLayer; } }
        /// <summary>
        /// Mask 1 holds only layer 0, Unity's Default layer.
        /// </summary>
        public int CheckObstacleMask { get { return 1; } }
        public ISight Aimer { get { return aimer; } }
        public IAimingBehaviour AimingBehaviour { get { return aimingBehaviour; } }
        public ISender HPSystem { get { return hpSystem; } }
        public ISender Weapon { get { return weapon; } }

        /// <summary>
        /// Reading adds the class tag, but writing sets the bare name: setting "Tank1" reads back
        /// as "[VehicleController] Tank1".
        /// </summary>
        public string Description
        {
            get { return "[VehicleController] " + name; }
            set { name = value; }
        }

        public List<ISubscriber> Subscribers { get { return sender.Subscribers; } }
        public void AddSubscriber(ISubscriber subscriber) { sender.AddSubscriber(subscriber); }
        public void RemoveSubscriber(ISubscriber subscriber) { sender.RemoveSubscriber(subscriber); }
        public void Event(Message message, params object[] parameters) { sender.Event(message, parameters); }

        public void Reaction(Message message, params object[] parameters)
        {
        }

        public void Init(TankData data, bool isMine)
        {
            Data = data;
            IsMine = isMine;
            gameObject.layer = isMine ? OwnVehicleLayer : VehicleLayer;
            // Offsets chain through the parents: with no rotation or scale, the cannon sits at (0,
            // 1.8, 1), the cannon end at (0, 1.8, 4) and the shot point at (0, 1.8, 4.5) in hull
            // space.
            Turret = Part("Turret", transform, new Vector3(0, 1.5f, 0));
            Cannon = Part("Cannon", Turret, new Vector3(0, 0.3f, 1));
            CannonEnd = Part("CannonEnd", Cannon, new Vector3(0, 0, 3));
            ShotPoint = Part("ShotPoint", CannonEnd, new Vector3(0, 0, 0.5f));
            CameraPoint = Part("CameraPoint", transform, new Vector3(0, 2.5f, -8));
            // A box 3 wide, 3 high and 6 long, centred 1.5 up, so its base lies at the hull's
            // origin.
            BoxCollider hull = gameObject.AddComponent<BoxCollider>();
            hull.center = new Vector3(0, 1.5f, 0);
            hull.size = new Vector3(3, 3, 6);
            StaticType.CollidersContainer.Instance<ICollidersContainer>().Add(hull, this);
            aimingBehaviour = gameObject.AddComponent<AimingBehaviour>();
            aimingBehaviour.Init(this);
            hpSystem.AddSubscriber(aimingBehaviour);
            aimer = gameObject.AddComponent<Aimer>();
        }

        public void SetMarkedStatus(bool marked, bool byMine)
        {
            Marked = marked;
        }

        private void Update()
        {
            aimingBehaviour.Aiming();
        }

        /// <summary>
        /// SetParent with false keeps the new object's identity local transform, so it starts at
        /// the parent's origin before the offset is set.
        /// </summary>
        private static Transform Part(string name, Transform parent, Vector3 localPosition)
        {
            Transform part = new GameObject(name).transform;
            part.SetParent(parent, false);
            part.localPosition = localPosition;
            return part;
        }
    }
}
