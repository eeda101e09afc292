/*
 * Drives a chase camera rig that follows one unit, and feeds input, options, cheats and battle
 * events into it through the Reaction message switch. Each Update places the rig behind the target
 * and turns it, applies yaw and pitch on rotationTransform and joint, sets the camera's local
 * depth, then steers its look direction. FixedUpdate raycasts the aim point and periodically
 * refreshes a caster-based depth offset. OnZoomBtn switches field of view, culling mask and camera
 * position, with the FOV eased by a single restartable coroutine. SetTarget keeps subscriptions in
 * both directions with the followed unit, and the instance is registered in StaticContainer from
 * Awake until OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENRELOR.CONSOLE;

namespace RENRELOR
{
    public class CameraBehavior : MonoBehaviour, IMainCamera, IStatic, ISender, ISubscriber
    {
        [SerializeField]
        private Transform transform;

        [SerializeField]
        private Camera camera;

        [SerializeField]
        private Transform joint;

        /// <summary>
        /// Pivot for yaw and for the spectator turret copy; Awake falls back to the rig's own
        /// transform when this is left unassigned.
        /// </summary>
        [SerializeField]
        private Transform rotationTransform;

        [SerializeField]
        private float speed = 10f;

        [SerializeField]
        private float cameraSmooth = 3f;

        [SerializeField]
        private Clamper sensFactorLimits = new Clamper();

        /// <summary>
        /// Pitch limits, read by RotateX through Min and Max.
        /// </summary>
        [SerializeField]
        private Clamper verticalAngles = new Clamper(-30f, -30f, 60f);

        [SerializeField]
        private LayerMask mask = 0;

        /// <summary>
        /// Entries keyed by CameraState supply the FOV and culling mask that OnZoomBtn applies;
        /// they are read through StateSettings.
        /// </summary>
        [SerializeField]
        private CameraStateSettings[] stateSettings;

        [SerializeField]
        private CameraCaster caster;

        [SerializeField]
        private TransformTweener tweener;

        [SerializeField]
        private ZoomSettings zoomSettings;

        [SerializeField]
        private PostProcessingSettings postProcessingSettings;

        /// <summary>
        /// When set, holding the cursor button on desktop freezes look rotation.
        /// </summary>
        [SerializeField]
        private bool lockRotationsByCursor = true;

        /// <summary>
        /// Half-width in degrees of the local yaw range that Follow allows while tracking
        /// lookTarget.
        /// </summary>
        [SerializeField]
        private float horizontalAngle = 15f;

        [SerializeField]
        private float lookRotationSpeed = 2f;

        /// <summary>
        /// Degrees of extra yaw added at full sideways move input while the camera is locked.
        /// </summary>
        [SerializeField]
        private float moveAngle = 45f;

        [SerializeField]
        private float moveAngleLerp = 1f;

        /// <summary>
        /// Lerp rate shared by yaw smoothing and by the camera's depth smoothing in MoveOnAxisZ.
        /// </summary>
        [SerializeField]
        private float localEulerYSmooth = 10f;

        private Transform cameraTransform;

        /// <summary>
        /// Unit the camera eases toward in Follow; set only from SetAimed on mobile, and cleared
        /// when that unit is destroyed.
        /// </summary>
        private IUnitBehaviour lookTarget;

        /// <summary>
        /// Mirrors the CameraLock option, where 1 means locked; it changes yaw handling in
        /// Rotation, RotateY, SetTarget and CameraAlign.
        /// </summary>
        private bool isCameraLock;

        /// <summary>
        /// Set by the Spectator button; nothing in this class sets it back to false.
        /// </summary>
        private bool spectatorMode;

        private int frame;

        /// <summary>
        /// Depth offset from the caster, refreshed every fifth fixed step and added to the zoom
        /// depth in MoveOnAxisZ.
        /// </summary>
        private float additionalPositionZ;

        /// <summary>
        /// Zoom depth saved on entering Zoom and restored on leaving it.
        /// </summary>
        private float lastPositionZ;

        /// <summary>
        /// Smoothed 0..1 fraction of moving speed that Move uses to pull the rig back.
        /// </summary>
        private float distance;

        /// <summary>
        /// Smoothed horizontal move input, used for locked-camera yaw.
        /// </summary>
        private float moveAngleCalculate;

        /// <summary>
        /// Accumulated pitch target; it changes only by steps that stay inside verticalAngles.
        /// </summary>
        private float localEulerAnglesX;

        /// <summary>
        /// Accumulated yaw target in degrees. It is a world heading when unlocked and an offset
        /// from the rig when locked.
        /// </summary>
        private float localEulerAnglesY;

        private Coroutine zoomRoutine;

        private Coroutine focusRoutine;

        private Coroutine slomoRoutine;

        private IUnitBehaviour target;

        private Transform targetTransform;

        private Vector2 rotationAxis;

        private Vector2 moveAxis;

        private Vector3 position;

        /// <summary>
        /// Smoothed yaw actually written to rotationTransform each frame.
        /// </summary>
        private Vector3 localEulerAnglesYaw;

        /// <summary>
        /// Smoothed pitch actually written to joint.
        /// </summary>
        private Vector3 localEulerAnglesRoll;

        /// <summary>
        /// While false, AxisX and AxisY ignore writes and Follow stops steering the camera.
        /// </summary>
        private bool enableRotations = true;

        /// <summary>
        /// Multiplier from the JoystickSens option, mapped through sensFactorLimits.
        /// </summary>
        private float controlSensitivityFactor = 1f;

        private CameraState currentState = CameraState.Default;

        private Dictionary<int, CameraStateSettings> stateDictionary;

        private List<ISubscriber> subscribers;

        public IUnitBehaviour CurrentTarget => target;

        public bool SpectatorMode => spectatorMode;

        /// <summary>
        /// Built on first read from stateSettings, keyed by each state's int value. Dictionary.Add
        /// throws if two entries share a State. The dictionary is never rebuilt, so later edits to
        /// the array are not seen.
        /// </summary>
        private Dictionary<int, CameraStateSettings> StateSettings
        {
            get
            {
                if (stateDictionary == null)
                {
                    stateDictionary = new Dictionary<int, CameraStateSettings>();
                    for (int i = 0; i < stateSettings.Length; i++)
                    {
                        stateDictionary.Add((int)stateSettings[i].State, stateSettings[i]);
                    }
                }
                return stateDictionary;
            }
        }

        /// <summary>
        /// Look sensitivity always comes from the Default state's settings entry, whatever the
        /// current state. That entry must exist or the lookup throws KeyNotFoundException.
        /// </summary>
        private Vector2 ControlSensitivity => StateSettings[(int)CameraState.Default].ControlSensitivity * controlSensitivityFactor;

        public LayerMask Mask => mask;

        /// <summary>
        /// A focus target set by FocusRoutine takes precedence over the followed unit. The result
        /// is null when neither exists, and Update then skips all camera work.
        /// </summary>
        protected Transform MoveTarget => (targetTransform != null) ? targetTransform : ((target == null) ? null : target.Transform);

        protected float AxisX
        {
            get
            {
                return rotationAxis.x;
            }
            set
            {
                // Writes made while rotations are disabled are dropped, so input cannot turn the
                // camera during a focus, a full slomo or a held cursor.
                if (enableRotations)
                {
                    rotationAxis.x = value;
                }
            }
        }

        protected float AxisY
        {
            get
            {
                return rotationAxis.y;
            }
            set
            {
                if (enableRotations)
                {
                    rotationAxis.y = value;
                }
            }
        }

        public bool Zoom => currentState == CameraState.Zoom;

        public float TurretIndicationZoomSqrDist => zoomSettings.TurretIndicationSqrDistance;

        public Camera Camera => camera;

        private Transform CameraTransform
        {
            get
            {
                if (cameraTransform == null)
                {
                    cameraTransform = Camera.transform;
                }
                return cameraTransform;
            }
        }

        public string Description
        {
            get
            {
                return "[CameraBehavior] " + name;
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
                {
                    subscribers = new List<ISubscriber>();
                }
                return subscribers;
            }
        }

        /// <summary>
        /// Duplicates are ignored, so a subscriber is never notified twice per Event.
        /// </summary>
        public void AddSubscriber(ISubscriber subscriber)
        {
            if (!Subscribers.Contains(subscriber))
            {
                Subscribers.Add(subscriber);
            }
        }

        public void RemoveSubscriber(ISubscriber subscriber)
        {
            Subscribers.Remove(subscriber);
        }

        public void Event(Message message, params object[] _parameters)
        {
            for (int i = 0; i < Subscribers.Count; i++)
            {
                Subscribers[i].Reaction(message, _parameters);
            }
        }

        /// <summary>
        /// Handles messages from the systems subscribed in Start and from the followed unit.
        /// </summary>
        public void Reaction(Message message, params object[] parameters)
        {
            switch (message)
            {
                case Message.SlomoStateChanged:
                    switch (parameters.Get<SlomoState>(0))
                    {
                        case SlomoState.None:
                            EnableRotations(value: true);
                            break;
                        case SlomoState.Full:
                            // AxisX is set before enableRotations is cleared, so the 0.5 sticks
                            // and the camera keeps turning slowly for the whole full slomo. With
                            // the order reversed, the setter would drop the write.
                            AxisX = 0.5f;
                            enableRotations = false;
                            break;
                    }
                    break;
                case Message.Cheat:
                    CheatProcess(parameters);
                    break;
                case Message.Hit:
                    // The camera shakes only when the int parameter divided by the Clamper
                    // parameter's Max exceeds 0.1.
                    if (parameters.Get<int>(0) / parameters.Get<Clamper>(0).Max > 0.1f)
                    {
                        Quake();
                    }
                    break;
                case Message.SetAimed:
                    // Auto-look at the aimed unit applies only on mobile.
                    if (StaticType.Input.Instance<IInput>().IsMobile)
                    {
                        lookTarget = parameters.Get<IUnitBehaviour>(0);
                    }
                    break;
                case Message.Death:
                    OnZoomBtn(CameraState.Default);
                    break;
                case Message.UnitBattleCreated:
                    {
                        IUnitBehaviour unitBehaviour = parameters.Get<IUnitBehaviour>(0);
                        // Only the local player's unit becomes the followed target.
                        if (unitBehaviour.IsMine)
                        {
                            SetTarget(unitBehaviour);
                        }
                        break;
                    }
                case Message.UnitBattleDestroyed:
                    {
                        // Clears whichever of the follow and look targets is the destroyed unit,
                        // so later frames no longer read it.
                        IUnitBehaviour unitBehaviour = parameters.Get<IUnitBehaviour>(0);
                        if (unitBehaviour == target)
                        {
                            SetTarget(null);
                        }
                        if (unitBehaviour == lookTarget)
                        {
                            lookTarget = null;
                        }
                        break;
                    }
                case Message.CameraFocus:
                    // The first Transform is the look target and the second is the move target.
                    // The floats are time, delay and speed, in that order.
                    SetFocusTarget(parameters.Get<Transform>(0), parameters.Get<Transform>(1), parameters.Get<float>(0), parameters.Get<float>(1), parameters.Get<float>(2));
                    break;
                case Message.SettingsChanged:
                    SettingsChangedProcess(parameters);
                    break;
                case Message.Button:
                    ButtonProcess(parameters);
                    break;
                case Message.Axis:
                    AxisProcess(parameters);
                    break;
            }
        }

        public bool IsEmpty => false;

        public StaticType StaticType => StaticType.MainCamera;

        /// <summary>
        /// Registers as the MainCamera static; DeleteInstance clears the same slot.
        /// </summary>
        public void SaveInstance()
        {
            StaticContainer.Set(this.StaticType, this);
        }

        public void DeleteInstance()
        {
            StaticContainer.Set(this.StaticType, null);
        }

        private void SettingsChangedProcess(object[] parameters)
        {
            switch (parameters.Get<GameSettingsParameter>(0))
            {
                case GameSettingsParameter.ClippingPlanes:
                    SetClippingPlanes(parameters.Get<int>(0));
                    break;
                case GameSettingsParameter.JoystickSens:
                    // Maps the slider percent into the range of sensFactorLimits.
                    controlSensitivityFactor = sensFactorLimits.GetByPercent(parameters.Get<float>(0));
                    break;
                case GameSettingsParameter.Textures:
                    {
                        // Post-processing stays enabled only at GraphicsQuality 2 or higher.
                        postProcessingSettings.Enable(StaticType.Options.Instance<IOptions>().GraphicsQuality >= 2);
                        break;
                    }
                case GameSettingsParameter.CameraLock:
                    isCameraLock = (StaticType.Options.Instance<IOptions>().GetParameter(GameSettingsParameter.CameraLock) == 1);
                    break;
            }
        }

        private void CheatProcess(object[] parameters)
        {
            switch (parameters.Get<Cheat>(0))
            {
                case Cheat.CameraMode:
                    {
                        // The camera object is hidden for modes 0 and 3 and shown for any other
                        // value.
                        int mode = (int)parameters.Get<float>(0);
                        Camera.gameObject.SetActive(mode != 0 && mode != 3);
                        break;
                    }
                case Cheat.PostProcess:
                    {
                        int mode = (int)parameters.Get<float>(0);
                        // Only mode 1 enables post-processing; any other value disables it.
                        postProcessingSettings.Enable(mode == 1);
                        break;
                    }
                case Cheat.CameraSmooth:
                    cameraSmooth = parameters.Get<float>(0);
                    break;
            }
        }

        private void ButtonProcess(object[] parameters)
        {
            switch (parameters.Get<ButtonKey>(0))
            {
                case ButtonKey.Next:
                    if (parameters.Get<ButtonMode>(0) == ButtonMode.Down)
                    {
                        NextUnit(1);
                    }
                    break;
                // Resets pitch and yaw to face along the rig. Locked yaw is relative, so 0 means
                // straight ahead; unlocked yaw is a world heading, so it takes the rig's current
                // heading.
                case ButtonKey.CameraAlign:
                    if (isCameraLock)
                    {
                        localEulerAnglesY = 0f;
                    }
                    else
                    {
                        localEulerAnglesY = transform.eulerAngles.y;
                    }
                    localEulerAnglesX = 0f;
                    break;
                case ButtonKey.Spectator:
                    if (parameters.Get<ButtonMode>(0) == ButtonMode.Down)
                    {
                        spectatorMode = true;
                        NextUnit(1);
                    }
                    break;
                case ButtonKey.Cursor:
                    {
                        // On mobile, or when lockRotationsByCursor is off, the cursor button does
                        // nothing. Otherwise rotations stay off while it is held.
                        if (StaticType.Input.Instance<IInput>().IsMobile || !lockRotationsByCursor)
                        {
                            break;
                        }
                        switch (parameters.Get<ButtonMode>(0))
                        {
                            case ButtonMode.Up:
                                EnableRotations(value: true);
                                break;
                            case ButtonMode.Down:
                                EnableRotations(value: false);
                                break;
                        }
                        break;
                    }
                case ButtonKey.Zoom:
                    if (parameters.Get<ButtonMode>(0) == ButtonMode.Down)
                    {
                        // With the current unit unavailable, Zoom steps to the previous spectated
                        // unit instead of zooming. NextUnit itself acts only in spectator mode.
                        if (!StaticContainer.BattleController.CurrentUnit.IsAvailable)
                        {
                            NextUnit(-1);
                        }
                        else
                        {
                            OnZoomBtn();
                        }
                    }
                    break;
            }
        }

        private void AxisProcess(object[] parameters)
        {
            switch (parameters.Get<Axis>(0))
            {
                case Axis.Horizontal:
                    moveAxis.x = parameters.Get<float>(0);
                    break;
                case Axis.Vertical:
                    moveAxis.y = parameters.Get<float>(0);
                    break;
                case Axis.Mouse_X:
                    AxisX = parameters.Get<float>(0);
                    break;
                case Axis.Mouse_Y:
                    AxisY = parameters.Get<float>(0);
                    break;
                case Axis.Mouse_Scroll:
                    {
                        // Scroll zoom is off in spectator mode, and values of magnitude 0.05 or
                        // less are ignored.
                        if (SpectatorMode)
                        {
                            break;
                        }
                        float scroll = parameters.Get<float>(0);
                        if (Mathf.Abs(scroll) > 0.05f)
                        {
                            OnZoomScroll(scroll);
                        }
                        break;
                    }
            }
        }

        private void Awake()
        {
            // Registration in Awake makes the instance available from StaticContainer before any
            // Start runs.
            SaveInstance();
            if (rotationTransform == null)
            {
                rotationTransform = transform;
            }
        }

        /// <summary>
        /// Subscribes to five static systems, forwards its own events to the UI and turns the UI
        /// listener off while the camera exists. It then applies the initial options and map
        /// profile. OnDestroy undoes each of these subscriptions and turns the listener back on.
        /// </summary>
        private void Start()
        {
            isCameraLock = (StaticType.Options.Instance<IOptions>().GetParameter(GameSettingsParameter.CameraLock) == 1);
            StaticType.GameManager.AddSubscriber(this);
            StaticType.Input.AddSubscriber(this);
            StaticType.TriggerSystem.AddSubscriber(this);
            StaticType.Console.AddSubscriber(this);
            StaticType.Options.AddSubscriber(this);
            AddSubscriber(StaticType.UI.Instance());
            Subscribes();
            StaticContainer.UI.EnableListener(value: false);
            SetClippingPlanes(StaticContainer.Options.RenderDistance);
            postProcessingSettings.Enable(StaticType.Options.Instance<IOptions>().GraphicsQuality >= 2);
            postProcessingSettings.Set(StaticType.SceneManager.Instance<ISceneManager>().CurrentMap.ID);
            postProcessingSettings.SetDof(state: false);
            controlSensitivityFactor = sensFactorLimits.GetByPercent(StaticType.Options.Instance<IOptions>().JoystickSens);
        }

        public void Quake()
        {
            // The shake plays the tweener on joint, the pitch pivot.
            tweener.Play(this, joint);
        }

        /// <summary>
        /// Runs only in spectator mode while the current unit exists and is unavailable. Example
        /// with units [A, B, C] while following B: direction 1 gives index 2 (C), or 3 if C is
        /// unavailable, which wraps to 0. Direction -1 gives 0, and -1 from A wraps to 2. If the
        /// target is not in the list, the search starts at 0.
        /// </summary>
        private void NextUnit(int direction)
        {
            if (spectatorMode && StaticContainer.BattleController.CurrentUnit != null && !StaticContainer.BattleController.CurrentUnit.IsAvailable)
            {
                IUnitBehaviour[] unitsByTeam = StaticContainer.BattleController.GetUnitsByTeam(-1);
                if (unitsByTeam.Length != 0)
                {
                    int index = 0;
                    for (int i = 0; i < unitsByTeam.Length; i++)
                    {
                        if (unitsByTeam[i] == target)
                        {
                            index = i + direction;
                        }
                        // Cycling forward passes over unavailable units just after the target.
                        if (i == index && !unitsByTeam[i].IsAvailable)
                        {
                            index = i + direction;
                        }
                    }
                    if (index >= unitsByTeam.Length)
                    {
                        index = 0;
                    }
                    if (index < 0)
                    {
                        index = unitsByTeam.Length - 1;
                    }
                    SetTarget(unitsByTeam[index]);
                }
            }
        }

        private void OnDestroy()
        {
            DeleteInstance();
            StaticType.GameManager.RemoveSubscriber(this);
            StaticType.Input.RemoveSubscriber(this);
            StaticType.TriggerSystem.RemoveSubscriber(this);
            StaticType.Console.RemoveSubscriber(this);
            StaticType.Options.RemoveSubscriber(this);
            UnSubscribes();
            StaticContainer.UI.EnableListener(value: true);
            UnSubscribeFromTarget();
        }

        /// <summary>
        /// Undoes the four subscriptions SetTarget makes; it is called before a target change and
        /// on destroy.
        /// </summary>
        private void UnSubscribeFromTarget()
        {
            if (target != null)
            {
                target.RemoveSubscriber(this);
                target.HPSystem.RemoveSubscriber(this);
                RemoveSubscriber(target);
                RemoveSubscriber(target.AimingBehaviour);
            }
        }

        private void SetFocusTarget(Transform lookTarget, Transform moveTarget, float time, float delay, float focusSpeed)
        {
            // A new focus request is ignored while one is running.
            if (focusRoutine == null)
            {
                focusRoutine = StartCoroutine(FocusRoutine(lookTarget, moveTarget, time, delay, focusSpeed));
            }
        }

        private void EnableRotations(bool value)
        {
            if (!value)
            {
                AxisX = 0f;
                AxisY = 0f;
            }
            enableRotations = value;
        }

        /// <summary>
        /// Waits delay, then freezes look input and follows moveTarget through MoveTarget while
        /// turning the camera toward focusTarget for time seconds. It then releases the move target
        /// and eases back toward the local rotation saved after the delay until within 1 degree,
        /// snaps to it and re-enables input. Follow returns early while rotations are off, so it
        /// does not fight these slerps.
        /// </summary>
        private IEnumerator FocusRoutine(Transform focusTarget, Transform moveTarget, float time, float delay, float focusSpeed)
        {
            yield return new WaitForSeconds(delay);
            EnableRotations(value: false);
            targetTransform = moveTarget;
            Quaternion rotation = CameraTransform.localRotation;
            while (time >= 0f)
            {
                time -= Time.deltaTime;
                CameraTransform.rotation = Quaternion.Slerp(CameraTransform.rotation, Quaternion.LookRotation(focusTarget.position - CameraTransform.position), Time.deltaTime * focusSpeed);
                yield return new WaitForEndOfFrame();
            }
            targetTransform = null;
            while (Quaternion.Angle(CameraTransform.localRotation, rotation) > 1f)
            {
                CameraTransform.localRotation = Quaternion.Slerp(CameraTransform.localRotation, rotation, Time.deltaTime * focusSpeed);
                yield return new WaitForEndOfFrame();
            }
            CameraTransform.localRotation = rotation;
            EnableRotations(value: true);
            focusRoutine = null;
        }

        /// <summary>
        /// Registers Dispatcher handlers for the zoom-toggle and kill events; UnSubscribes removes
        /// the same pair and is called from OnDestroy.
        /// </summary>
        protected void Subscribes()
        {
            Dispatcher.Subscribe(EventId.ChangeZoomState, ChangeZoomState, 3);
            Dispatcher.Subscribe(EventId.TankKilled, OnUnitKilled, 3);
        }

        protected virtual void UnSubscribes()
        {
            Dispatcher.Unsubscribe(EventId.ChangeZoomState, ChangeZoomState);
            Dispatcher.Unsubscribe(EventId.TankKilled, OnUnitKilled);
        }

        /// <summary>
        /// Acts when int1 matches the current unit's playerId and the Slomo request returns true.
        /// Zoom then drops to Default. If int2 names a unit that is present, non-null and detected,
        /// the camera switches to it one second later through SetTargetRoutine.
        /// </summary>
        protected virtual void OnUnitKilled(EventId id, EventInfo info)
        {
            EventInfo_II eventInfo_II = (EventInfo_II)info;
            int int1 = eventInfo_II.int1;
            int int2 = eventInfo_II.int2;
            if (StaticContainer.BattleController.CurrentUnit != null && int1 == StaticContainer.BattleController.CurrentUnit.Data.playerId && StaticType.TimeDispatcher.Instance<ITimeDispatcher>().Slomo(0.1f, 0.2f, 1.5f, 1f))
            {
                OnZoomBtn(CameraState.Default);
                if (StaticContainer.BattleController.Units.TryGetValue(int2, out VehicleController value) && value != null && value.IsDetected)
                {
                    StartCoroutine(SetTargetRoutine(value));
                }
            }
        }

        private IEnumerator SetTargetRoutine(IUnitBehaviour unit)
        {
            yield return new WaitForSeconds(1f);
            SetTarget(unit);
        }

        private void SetClippingPlanes(int quality)
        {
            // The value is used directly as the far clip distance.
            Camera.farClipPlane = quality;
        }

        protected virtual void ChangeZoomState(EventId id, EventInfo ei)
        {
            OnZoomBtn();
        }

        /// <summary>
        /// Moves the zoom depth by direction × Power × deltaTime. Scrolling further in once the
        /// constraint has peaked enters Zoom, and scrolling out while it has not peaked returns to
        /// Default.
        /// </summary>
        protected virtual void OnZoomScroll(float direction)
        {
            zoomSettings.Constraints.Plus(direction * zoomSettings.Power * Time.deltaTime);
            if (zoomSettings.Constraints.Peaked)
            {
                if (direction > 0f)
                {
                    OnZoomBtn(CameraState.Zoom);
                }
            }
            else if (direction < 0f)
            {
                OnZoomBtn(CameraState.Default);
            }
        }

        /// <summary>
        /// Passing the same target does nothing. The rig is aligned to the unit and local yaw is
        /// reset so the view starts behind it. The unit's Aimer is broadcast, plus OnSpectate in
        /// spectator mode, and then subscriptions are made both ways. For the player's own unit,
        /// the camera is placed at CameraPoint in the unit's local space and any slomo is stopped.
        /// Passing null only unsubscribes and clears.
        /// </summary>
        public void SetTarget(IUnitBehaviour target)
        {
            if (this.target != target)
            {
                UnSubscribeFromTarget();
                this.target = target;
                if (target != null)
                {
                    transform.rotation = target.Transform.rotation;
                    rotationTransform.localRotation = Quaternion.identity;
                    if (!isCameraLock)
                    {
                        localEulerAnglesY = transform.eulerAngles.y;
                    }
                    else
                    {
                        localEulerAnglesY = 0f;
                    }
                    Event(Message.SetAimer, target.Aimer);
                    if (spectatorMode)
                    {
                        Event(Message.OnSpectate, target);
                    }
                    target.AddSubscriber(this);
                    target.HPSystem.AddSubscriber(this);
                    AddSubscriber(target);
                    AddSubscriber(target.AimingBehaviour);
                    if (target.IsMine)
                    {
                        if (CameraTransform != null)
                        {
                            CameraTransform.localPosition = target.Transform.InverseTransformPoint(target.CameraPoint.position);
                        }
                        StaticType.TimeDispatcher.Instance<ITimeDispatcher>().StopSlomo();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when already in state. It reads target.Cannon or target.CameraPoint, so a
        /// target must be set whenever the state actually changes. Entering Zoom saves the current
        /// depth before refreshing the constraint, and leaving restores it. FOV and mask come from
        /// StateSettings, so each state needs an entry. Any running FOV tween is stopped first, so
        /// only one coroutine writes the field of view.
        /// </summary>
        private void OnZoomBtn(CameraState state)
        {
            if (currentState != state)
            {
                if (state == CameraState.Zoom)
                {
                    lastPositionZ = zoomSettings.Constraints.Current;
                    zoomSettings.Constraints.Refresh();
                    postProcessingSettings.SetDof(state: true);
                    CameraTransform.position = target.Cannon.position;
                }
                else
                {
                    zoomSettings.Constraints.Current = lastPositionZ;
                    postProcessingSettings.SetDof(state: false);
                    CameraTransform.localPosition = target.CameraPoint.localPosition;
                }
                currentState = state;
                float camFOV = StateSettings[(int)currentState].FOV;
                Camera.cullingMask = StateSettings[(int)currentState].Mask;
                if (zoomRoutine != null)
                {
                    StopCoroutine(zoomRoutine);
                }
                zoomRoutine = StartCoroutine(ZoomRoutine(camFOV));
                Event(Message.CameraStateSwitched, Zoom);
            }
        }

        protected virtual void OnZoomBtn()
        {
            // Toggles between Zoom and Default.
            OnZoomBtn((currentState != CameraState.Zoom) ? CameraState.Zoom : CameraState.Default);
        }

        protected void CheckJoystickZoomBtn()
        {
            // Sends ChangeZoomState locally; Subscribes routes that event back to ChangeZoomState,
            // which toggles zoom.
            if (TelroNo.Input.GetButtonDown("Zoom") && MoveTarget != null)
            {
                Dispatcher.Send(EventId.ChangeZoomState, new EventInfo_SimpleEvent(), Dispatcher.EventTargetType.Local, 0);
            }
        }

        /// <summary>
        /// Eases the FOV each frame at FOVChangeSpeed degrees per second. For example, 60 to 30 at
        /// 60 per second takes about half a second. It then snaps to the exact value and announces
        /// the new zoom state.
        /// </summary>
        private IEnumerator ZoomRoutine(float camFOV)
        {
            while (!Mathf.Approximately(camFOV, Camera.fieldOfView))
            {
                SetFOV(camFOV);
                yield return new WaitForEndOfFrame();
            }
            Camera.fieldOfView = camFOV;
            Dispatcher.Send(EventId.ZoomStateChanged, new EventInfo_B(currentState == CameraState.Zoom), Dispatcher.EventTargetType.Local, 0);
        }

        private void SetFOV(float camFOV)
        {
            Camera.fieldOfView = Mathf.MoveTowards(Camera.fieldOfView, camFOV, zoomSettings.FOVChangeSpeed * Time.deltaTime);
        }

        /// <summary>
        /// SendPoint runs on every fixed step. On non-Android platforms with a target, every fifth
        /// step refreshes additionalPositionZ from the caster. The value is clamped between 0 and
        /// the gap from the current zoom depth to the constraint's Max; for example, Current -8 and
        /// Max -2 allow up to 6.
        /// </summary>
        private void FixedUpdate()
        {
            SendPoint();
            frame++;
            if (frame % 5 == 0 && Application.platform != RuntimePlatform.Android && target != null)
            {
                additionalPositionZ = Mathf.Clamp(caster.Cast(AxisX, Mathf.Abs(zoomSettings.Constraints.Current), target == null || !target.IsMine), 0f, Mathf.Abs(zoomSettings.Constraints.Current - zoomSettings.Constraints.Max));
            }
        }

        private void Update()
        {
            // The order matters: the rig is placed and turned first, then the yaw and pitch
            // pivots, then the camera depth, and Follow runs last so its look rotation works on
            // the final pose.
            if (MoveTarget != null)
            {
                Move();
                Rotation();
                LocalRotation();
                ZCorrection();
                Follow();
            }
        }

        private void ZCorrection()
        {
            // In Zoom the camera is pinned to the cannon's world position every frame; otherwise
            // its depth is eased.
            if (currentState == CameraState.Zoom)
            {
                CameraTransform.position = target.Cannon.position;
            }
            else
            {
                MoveOnAxisZ();
            }
        }

        private void LocalRotation()
        {
            // In spectator mode the pivots copy the target's turret yaw and cannon pitch instead
            // of using input, with 6 degrees added on the x axis.
            if (spectatorMode)
            {
                rotationTransform.localEulerAngles = target.Turret.localEulerAngles;
                joint.localEulerAngles = target.CannonEnd.localEulerAngles + Vector3.right * 6f;
            }
            else
            {
                RotateX();
                RotateY();
            }
        }

        /// <summary>
        /// Vertical sensitivity below 0.05 disables pitch. A step that would reach or pass either
        /// limit is discarded whole instead of clamped. For example, with Max 60 and pitch 59, a
        /// step of 2 is dropped and pitch stays at 59. The input is negated, and joint's pitch
        /// eases toward the target at rate 10.
        /// </summary>
        private void RotateX()
        {
            Vector2 controlSensitivity = ControlSensitivity;
            if (!(Mathf.Abs(controlSensitivity.y) < 0.05f))
            {
                float step = -AxisY * ControlSensitivity.y * Time.deltaTime;
                if (!(localEulerAnglesX + step >= verticalAngles.Max) && !(localEulerAnglesX + step <= verticalAngles.Min))
                {
                    localEulerAnglesX += step;
                    localEulerAnglesRoll.x = Mathf.LerpAngle(localEulerAnglesRoll.x, localEulerAnglesX, Time.deltaTime * 10f);
                    joint.localEulerAngles = localEulerAnglesRoll;
                }
            }
        }

        /// <summary>
        /// Unlocked, the target is a world heading, and the local yaw eases toward it minus the
        /// rig's own yaw, so the view keeps its heading while the vehicle turns. Locked, yaw stays
        /// relative to the rig, and smoothed sideways move input adds up to moveAngle; full right
        /// input at 45 adds 45 degrees once settled.
        /// </summary>
        private void RotateY()
        {
            localEulerAnglesY += AxisX * ControlSensitivity.x * Time.deltaTime;
            if (!isCameraLock)
            {
                localEulerAnglesYaw.y = Mathf.LerpAngle(localEulerAnglesYaw.y, localEulerAnglesY - transform.eulerAngles.y, Time.deltaTime * localEulerYSmooth);
            }
            else
            {
                moveAngleCalculate = Mathf.Lerp(moveAngleCalculate, moveAxis.x, Time.deltaTime * moveAngleLerp);
                localEulerAnglesYaw.y = Mathf.LerpAngle(localEulerAnglesYaw.y, localEulerAnglesY + moveAngleCalculate * moveAngle, Time.deltaTime * localEulerYSmooth);
            }
            rotationTransform.localEulerAngles = localEulerAnglesYaw;
        }

        /// <summary>
        /// With rotations disabled it does nothing, leaving FocusRoutine in control. With a look
        /// target, the camera turns toward a point one unit above it, then its local yaw is mapped
        /// into -180..180 and clamped to ±horizontalAngle. For example, 200 becomes -160, then -15
        /// with the default limit. Without a look target, it eases back to the rig's forward.
        /// </summary>
        private void Follow()
        {
            if (!enableRotations)
            {
                return;
            }
            if (lookTarget != null)
            {
                Quaternion lookRotation = Quaternion.LookRotation(lookTarget.Transform.position + Vector3.up - CameraTransform.position);
                CameraTransform.rotation = Quaternion.Slerp(CameraTransform.rotation, lookRotation, Time.deltaTime * lookRotationSpeed);
                Vector3 localEulerAngles = CameraTransform.localEulerAngles;
                if (localEulerAngles.y > 180f)
                {
                    localEulerAngles.y -= 360f;
                }
                if (localEulerAngles.y > horizontalAngle)
                {
                    localEulerAngles.y = horizontalAngle;
                }
                if (localEulerAngles.y < -horizontalAngle)
                {
                    localEulerAngles.y = -horizontalAngle;
                }
                CameraTransform.localEulerAngles = localEulerAngles;
            }
            else
            {
                CameraTransform.localRotation = Quaternion.Slerp(CameraTransform.localRotation, Quaternion.identity, Time.deltaTime * lookRotationSpeed);
            }
        }

        private void MoveOnAxisZ()
        {
            Vector3 localPosition = CameraTransform.localPosition;
            // Eases the camera's local z toward the zoom depth plus the caster offset.
            localPosition.z = Mathf.Lerp(localPosition.z, zoomSettings.Constraints.Current + additionalPositionZ, Time.deltaTime * localEulerYSmooth);
            CameraTransform.localPosition = localPosition;
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            caster.Draw();
        }

        /// <summary>
        /// Places the rig at the move target, pulled back along its forward by up to 2 units as the
        /// unit's MovingSpeed percent rises to 0.75. For example, 0.375 maps to 0.5 and settles 1
        /// unit back.
        /// </summary>
        private void Move()
        {
            Vector3 followPosition = MoveTarget.position;
            if (target != null)
            {
                distance = Mathf.Lerp(distance, Mathf.Clamp(target.Settings[Setting.MovingSpeed, false].Percent, 0f, 0.75f) / 0.75f, Time.deltaTime * 4f);
                followPosition -= MoveTarget.forward * distance * 2f;
            }
            transform.position = followPosition;
        }

        /// <summary>
        /// Unlocked, the rig eases toward the target's full rotation at cameraSmooth. Locked, pitch
        /// and roll still ease, but yaw snaps to the target's, so the heading never lags.
        /// </summary>
        private void Rotation()
        {
            if (!isCameraLock)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, MoveTarget.rotation, Time.deltaTime * cameraSmooth);
            }
            else
            {
                Vector3 eulerAngles = Quaternion.Slerp(transform.rotation, MoveTarget.rotation, Time.deltaTime * cameraSmooth).eulerAngles;
                eulerAngles.y = MoveTarget.eulerAngles.y;
                transform.rotation = Quaternion.Euler(eulerAngles);
            }
        }

        /// <summary>
        /// Casts 500 units along the view against mask. The point is the hit, or 500 units ahead,
        /// and a hit also sets the depth-of-field distance. hitInfo is sent as is, so it holds
        /// default values when nothing was hit.
        /// </summary>
        private void SendPoint()
        {
            Vector3 position = CameraTransform.position + CameraTransform.forward * 500f;
            if (Physics.Raycast(CameraTransform.position, CameraTransform.forward, out RaycastHit hitInfo, 500f, mask))
            {
                position = hitInfo.point;
                postProcessingSettings.SetDistance(hitInfo.distance);
            }
            Event(Message.CameraChangedPoint, position, hitInfo);
        }
    }
}
