/*
 * Chooses what a unit is aiming at and keeps the marked target in sync. For the local player on
 * desktop, or with vertical camera control, the aim follows the camera's raycast delivered through
 * CameraChangedPoint. For mobile input or units not owned locally, Aiming scans enemy units inside
 * a cone and picks the first one with a clear line. Both paths end in SetNewAimPointInfo, which
 * unmarks the old target, marks the new one and notifies other services. Init must run first,
 * since Unit is read throughout.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    public class AimingBehaviour : MonoBehaviour, IAimingBehaviour, ISubscriber
    {
        #region Generated

        [SerializeField]
        private Vector3 aimCapture = new Vector3(20, 5, 0);
       
        #endregion

        private IUnitBehaviour unit;
        protected bool gunsightOnScreen = false;
        protected AimPointInfo aimPointInfo = new AimPointInfo();
        protected AimPointInfo lastAimPointInfo = new AimPointInfo();
        private ICollidersContainer collidersContainer;
        private RaycastHit[] aimingHits = new RaycastHit[32];

        private Coroutine aimingRoutine;

        protected IUnitBehaviour Unit { get; set; }
        public bool IsMine { get { return Unit.IsMine; } }
        public int Team { get { return Unit.Team; } }
        /// <summary>
        /// Upper range for targets in the mobile search.
        /// </summary>
        public virtual float MaxAimDistance { get { return 1500f; } }
        public virtual Transform Turret { get { return Unit.Turret; } }
        public int EnemyLayerMask { get { return Unit.EnemyLayerMask; } }
        public virtual Transform ShotPoint { get; set; }
        protected virtual RaycastHit HitFromCamera { get; set; }
        protected int currentTargetId = -1;
        protected readonly List<AimPointInfo> aimPoints = new List<AimPointInfo>(50);
        public AimPointInfo AimPoint { get { return aimPointInfo; } set { aimPointInfo = value; } }
        private List<IUnitBehaviour> checkingTargets = new List<IUnitBehaviour>();

        public string Description
        {
            get
            {
                return name;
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
                case Message.Death:
                    // A fresh, empty info clears the current target.
                    SetNewAimPointInfo(new AimPointInfo());
                    break;
                case Message.CameraChangedPoint:
                    HitFromCamera = parameters.Get<RaycastHit>(0);

                    // On mobile the camera hit is still stored as the fallback point for
                    // AimingMobile, but it drives aiming directly only when vertical camera
                    // control is on.
                    if (!StaticType.Input.Instance<IInput>().IsMobile || StaticType.Options.Instance<IOptions>().CameraVerticalControl)
                        AimingStandalone(HitFromCamera);

                    break;
            }
        }

        #region public members

        public void Init(IUnitBehaviour unit)
        {
            Unit = unit;
            ShotPoint = unit.ShotPoint;
        }

        #endregion

        private void AimingMobile()
        {
            Vector3 direction = ShotPoint == null ? Turret.forward : ShotPoint.forward;
            Vector3 origin = ShotPoint == null ? Turret.position : ShotPoint.position;

            checkingTargets.Clear();
            // Candidates must be present, available, on another team, within MaxAimDistance and
            // within aimCapture.x degrees of the barrel; with aimCapture.x = 20, a unit 25 degrees
            // off is skipped.
            foreach (VehicleController target in StaticType.BattleController.Instance<IBattleController>().Units.Values)
            {
                if (target == null) continue;
                if (target.Data == null) continue;
                if (!target.IsAvailable) continue;
                if (target.Team == Team) continue;
                if (Vector3.Distance(origin, target.Transform.position) > MaxAimDistance) continue;
                if (Vector3.Angle(direction, target.Transform.position - origin) > aimCapture.x) continue;

                checkingTargets.Add(target);
            }

            AimPointInfo newAimPoint = new AimPointInfo();
            // With no candidate the aim falls back to the last camera hit and the target is
            // cleared.
            if (checkingTargets.Count == 0)
            {
                newAimPoint.point = HitFromCamera.point;
                SetNewAimPointInfo(newAimPoint);
                return;
            }

            // If every candidate is blocked, no new aim point is set and the previous one stays.
            for (int j = 0; j < checkingTargets.Count; j++)
            {
                IUnitBehaviour target = checkingTargets[j];

                if (target == null) continue;
                if (target.Data == null) continue;

                // Aims one unit above the target's origin.
                Vector3 targetShotPos = target.Transform.position + Vector3.up;
                float distanceFromTarget = Vector3.Distance(origin, targetShotPos);
                RaycastHit hitFromTarget;
                // A miss means nothing blocks the path, so the aim point is the target's shot
                // position and the target is taken from the loop.
                if (!Physics.Raycast(origin, targetShotPos - origin, out hitFromTarget, distanceFromTarget, Unit.CheckObstacleMask))
                {
                    newAimPoint = new AimPointInfo(targetShotPos, hitFromTarget, target);
                    SetNewAimPointInfo(newAimPoint);

                    // Only an unobstructed target announces TargetAimed, carrying the shooter's
                    // and the target's player ids.
                    Dispatcher.Send(EventId.TargetAimed, new EventInfo_IIB(Unit.Data.playerId, newAimPoint.Target.Data.playerId, true), Dispatcher.EventTargetType.Local);
                    break;
                }
            }
        }

        private AimPointInfo GetAimPointFromHit(RaycastHit hit)
        {
            if (collidersContainer == null)
            {
                collidersContainer = StaticType.CollidersContainer.Instance<ICollidersContainer>();
            }

            var colliderClass = collidersContainer.GetCollider(hit.collider);
            AimPointInfo tempAimPointInfo = new AimPointInfo();
            // Hits on unregistered colliders or on the own team give a bare point with no target.
            if (colliderClass == null || colliderClass.Team == Unit.Team)
            {
                tempAimPointInfo.point = hit.point;
            }
            else
            {
                tempAimPointInfo = new AimPointInfo(hit.point, hit, colliderClass);
            }

            return tempAimPointInfo;
        }

        private void AimingStandalone(RaycastHit hit)
        {
            SetNewAimPointInfo(GetAimPointFromHit(hit));
        }

        public virtual void Aiming()
        {
            // The local unit with vertical camera control is aimed only by camera messages.
            if (IsMine && StaticType.Options.Instance<IOptions>().CameraVerticalControl) return;

            if (StaticType.Input.Instance<IInput>().IsMobile || !IsMine)
                AimingMobile();
        }

        #region Target aim

        public void SetNewAimPointInfo(AimPointInfo pointInfo)
        {
            // An unchanged target, including null to null, returns early, so the stored point is
            // not refreshed either.
            if (AimPoint.Target == pointInfo.Target) return;

            if (AimPoint.Target != null)
            {
                // Marked status is left alone for bots.
                if (!Unit.IsBot)
                {
                    AimPoint.Target.SetMarkedStatus(false, IsMine);
                }
            }

            AimPoint = pointInfo;
            if (AimPoint.Target != null)
            {
                // The team manager and class indicators hear of every new target, bot or not.
                StaticType.TeamManager.Instance<ITeamManager>().UnitAimed(AimPoint.Target, IsMine);
                StaticType.UnitClassIndicators.Instance<IUnitClassIndicators>().UnitAimed(AimPoint.Target);
                if (!Unit.IsBot)
                {
                    AimPoint.Target.SetMarkedStatus(true, IsMine);
                    if (IsMine)
                        Unit.Event(Message.SetAimed, AimPoint.Target);
                }
            }
            else
            {
                // SetAimed with no target tells the unit's subscribers the aim is clear.
                if (IsMine)
                    Unit.Event(Message.SetAimed);
            }
        }

        public virtual void ResetGunsight()
        {
            // Does nothing unless the gunsight is flagged as shown; the flag is cleared first, so
            // repeated calls are harmless.
            if (!gunsightOnScreen)
                return;

            gunsightOnScreen = false;
            // Stays 0 in the TargetAimed event when there was no target.
            int targetId = 0;

            if (AimPoint.Target != null)
            {
                if (IsMine)
                    Unit.Event(Message.SetAimed);

                AimPoint.Target.SetMarkedStatus(false, IsMine);
                targetId = AimPoint.Target.Data.playerId;
                aimPointInfo.SetTarget(null);
            }

            Dispatcher.Send(EventId.TargetAimed, new EventInfo_IIB(Unit.Data.playerId, targetId, false), Dispatcher.EventTargetType.Local);
        }

        #endregion
    }
}
