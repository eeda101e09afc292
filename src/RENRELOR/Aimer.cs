/*
 * Tracks where a unit's weapon points. Each physics step casts a ray forward from the shoot point,
 * and each frame eases a marker transform toward the hit. FixedUpdate writes hitPoint, Update
 * feeds it through the private Position setter, and gizmos draw the marker and the ray in the
 * editor. It also keeps its own subscriber list and forwards Event messages to it in list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    public class Aimer : MonoBehaviour, ISight, ISender
    {
        [SerializeField]
        private Transform point;
        [SerializeField]
        private Transform shootPoint;
        [SerializeField]
        private Color color = Color.white;
        [SerializeField]
        private float percent = 1f;
        [SerializeField]
        private float maxDistance = 500;
        /// <summary>
        /// A mask of 0 is replaced in Start by the main camera's mask.
        /// </summary>
        [SerializeField]
        private LayerMask mask = 0;

        [SerializeField]
        private float lerpFactor = 50f;

        private IUnitBehaviour unitBehavior;
        private List<ISubscriber> subscribers;

        public Color ColorSight { get { return color; } }
        public float Percent { get { return percent; } }

        /// <summary>
        /// Falls back to the unit's cannon end, so it relies on Start having found the unit
        /// component.
        /// </summary>
        public Transform ShootPoint { get { if (shootPoint == null) shootPoint = unitBehavior.CannonEnd; return shootPoint; } }

        private Ray ray = new Ray();
        private RaycastHit hit = new RaycastHit();
        /// <summary>
        /// Creates a new scene object named Sight on first use when none is assigned.
        /// </summary>
        public Transform Point { get { if (point == null) point = new GameObject("Sight").transform; return point; } }
        private Vector3 hitPoint = new Vector3();

        private int frame = 2;

        public Vector3 Position
        {
            get
            {
                return Point.position;
            }

            private set
            {
                // The blend factor is deltaTime times lerpFactor, and Lerp clamps it to 1. At 60
                // fps with the default 50 it is about 0.83, so the marker covers most of the gap
                // each frame; below 50 fps the factor passes 1 and the marker jumps straight to
                // the target.
                Point.position = Vector3.Lerp(Point.position, value, Time.deltaTime * lerpFactor);
            }
        }

        public string Description
        {
            get
            {
                return "[Aimer] " + name;
            }
            set
            {
                name = value;
            }
        }

        public List<ISubscriber> Subscribers
        {
            get
            {
                if (subscribers == null)
                    subscribers = new List<ISubscriber>();
                return subscribers;
            }
        }

        public void AddSubscriber(ISubscriber subscriber)
        {
            // Duplicates are ignored, so a subscriber receives each event once.
            if (Subscribers.Contains(subscriber))
                return;

            Subscribers.Add(subscriber);
        }

        public void RemoveSubscriber(ISubscriber subscriber)
        {
            Subscribers.Remove(subscriber);
        }

        public void Event(Message message, params object[] parameters)
        {
            for (int i = 0; i < Subscribers.Count; i++)
            {
                Subscribers[i].Reaction(message, parameters);
            }
        }

        public void Reaction(Message message, params object[] parameters)
        {
            switch (message)
            {
                case Message.CameraChangedPoint:
                    break;
                default:
                    break;
            }
        }

        void Start()
        {
            unitBehavior = GetComponent<IUnitBehaviour>();
            if (mask == 0)
            {
                mask = StaticContainer.MainCamera.Mask;
            }
        }

        void Update()
        {
            Position = hitPoint;
        }

        void FixedUpdate()
        {
            ray.origin = ShootPoint.position;
            ray.direction = ShootPoint.forward;
            // Without a hit the aim point is the ray's end at maxDistance, for example 500 units
            // ahead.
            hitPoint = ray.origin + ray.direction * maxDistance;
            if (Physics.Raycast(ray, out hit, maxDistance, mask))
            {
                hitPoint = hit.point;
            }
        }

        void OnDrawGizmos()
        {
            Gizmos.color = color;
            Gizmos.DrawWireSphere(Point.position, .5f);
            Debug.DrawLine(ray.origin, Point.position, color);
        }
    }
}
