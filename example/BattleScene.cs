/*
 * Builds the battle scene in code. Most services go onto one object. Master, GameController, the
 * trigger and Foliage get their serialized fields through Host.Add name/value pairs. LoadCameraRig
 * builds a four-level camera hierarchy and configures CameraBehavior and CameraEffects on it.
 * Serve sets the hangar, profile and team. Tank derives a Unit's settings from its HP, and Spawn
 * turns a Unit into another player's vehicle through GameManager.
 */
using RENRELOR;
using RENRELOR.NET;
using UnityEngine;

/// <summary>
/// Loads the battle scene as Unity would: the services, then the scene's components with their
/// serialized fields.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// The ground and the camera masks use this layer.
    /// </summary>
    public const int ObstacleLayer = 0;

    public static void Load()
    {
        GameObject services = new GameObject("Services");
        services.AddComponent<MainData>();
        services.AddComponent<Profile>();
        services.AddComponent<GameManager>();
        services.AddComponent<BattleController>();
        services.AddComponent<Statistics>();
        services.AddComponent<PlayerListController>();
        services.AddComponent<UnitClassIndicators>();
        services.AddComponent<TeamManager>();
        services.AddComponent<Connector>();
        services.AddComponent<SocialSettings>();
        services.AddComponent<UI>();
        services.AddComponent<Options>();
        services.AddComponent<RENRELOR.Input>();
        services.AddComponent<CollidersContainer>();
        services.AddComponent<TriggerSystem>();
        services.AddComponent<TimeDispatcher>();
        // The current map has ID 3.
        services.AddComponent<RENRELOR.SceneManager>().CurrentMap = new MapInfo { ID = 3 };

        // The room needs two players to start. timeToCloseRoom is 60.
        Host.Add<MasterController>(new GameObject("Master"), "countPlayersForStart", 2, "timeToCloseRoom", 60);
        Host.Add<GameController>(new GameObject("GameController"), "timerAutoChoose", 30);
        LoadCameraRig();

        Transform focusPoint = new GameObject("FocusPoint").transform;
        focusPoint.position = new Vector3(10, 0, 10);
        Transform tower = new GameObject("Tower").transform;
        tower.position = new Vector3(30, 8, 30);
        GameObject trigger = new GameObject("FocusTrigger");
        trigger.transform.position = new Vector3(-40, 0, -40);
        trigger.AddComponent<BoxCollider>().size = new Vector3(10, 4, 4);
        // The trigger has a 10 × 4 × 4 box collider. Its camera action looks at the tower at (30,
        // 8, 30) and moves to the focus point at (10, 0, 10).
        Host.Add<ActionTriggerCamera>(trigger, "message", Message.CameraFocus, "lookTarget", tower, "moveTarget", focusPoint,
            "timer", 1f, "delay", 0.5f, "focusSpeed", 3f);
        // Foliage stays active only at quality levels 2 and 3.
        Host.Add<ActivatorByQuality>(new GameObject("Foliage"), "availableQualities", new System.Collections.Generic.List<int> { 2, 3 },
            "parameter", GameSettingsParameter.QualityLevel);

        GameObject ground = new GameObject("Ground");
        ground.layer = ObstacleLayer;
        BoxCollider groundCollider = ground.AddComponent<BoxCollider>();
        // A center of -0.5 and a height of 1 put the top face at y = -0.5 + 0.5 = 0. The 400 × 400
        // size spans ±200 on x and z.
        groundCollider.center = new Vector3(0, -0.5f, 0);
        groundCollider.size = new Vector3(400, 1, 400);
    }

    static void LoadCameraRig()
    {
        // The hierarchy is CameraRig → Rotation → Joint → Camera.
        GameObject rig = new GameObject("CameraRig");
        Transform rotation = new GameObject("Rotation").transform;
        rotation.SetParent(rig.transform);
        Transform joint = new GameObject("Joint").transform;
        joint.SetParent(rotation);
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.SetParent(joint);
        // << binds tighter than |, so this is (1 << 0) | (1 << VehicleLayer): ground plus
        // vehicles.
        int sees = 1 << ObstacleLayer | 1 << VehicleController.VehicleLayer;
        Host.Add<CameraBehavior>(rig,
            "transform", rig.transform,
            "camera", camera,
            "joint", joint,
            "rotationTransform", rotation,
            "mask", (LayerMask)sees,
            "sensFactorLimits", new Clamper(1, 0.5f, 2),
            "stateSettings", new[]
            {
                new CameraStateSettings(CameraState.Default, new Vector2(90, 60), 60, sees),
                new CameraStateSettings(CameraState.Zoom, new Vector2(30, 20), 30, sees)
            },
            "caster", new CameraCaster(rotation, 1 << ObstacleLayer),
            "tweener", new TransformTweener(0.3f, 0.2f),
            "zoomSettings", new ZoomSettings(new Clamper(-10, -14, -4), 20, 60, 2500),
            "postProcessingSettings", new PostProcessingSettings());
        // CameraEffects sits on the same rig object as CameraBehavior.
        Host.Add<CameraEffects>(rig, "effectPoint", 2.5f, "effectFOV", 1f, "time", 0.3f);
    }

    /// <summary>
    /// What the server gives on entering the battle: the hangar units, the profile and the team.
    /// </summary>
    public static void Serve(int team)
    {
        // Damage is a quarter of HP, so the three tanks have 25, 40 and 50. Only the IS-2 is
        // locked.
        StaticType.MainData.Instance<MainData>().SetUnits(
            Tank(11, "T-34", Status.Bought, 100),
            Tank(12, "KV-1", Status.Bought, 160),
            Tank(13, "IS-2", Status.Locked, 200));
        ProfileInfo.PlayerName = "Player";
        ProfileInfo.playerId = 1001;
        ProfileInfo.CountryCode = "DE";
        IProfile profile = StaticContainer.Profile;
        profile.LevelCalculator.Level = 5;
        profile.BattleTutorialCompleted = true;
        // The team is stored on GameManager.
        StaticContainer.GameManager.Team = team;
    }

    public static Unit Tank(int id, string name, Status status, float hp)
    {
        UnitSettings settings = new UnitSettings();
        settings[Setting.HP] = new Clamper(hp, 0, hp);
        settings[Setting.MovingSpeed] = new Clamper(10, 0, 12);
        // For example, Panther's 120 HP gives 30 Damage, capped at 120.
        settings[Setting.Damage] = new Clamper(hp / 4, 0, hp);
        return new Unit(id, name, status, settings);
    }

    /// <summary>
    /// The battle server spawns another player's vehicle.
    /// </summary>
    public static IUnitBehaviour Spawn(int playerId, string name, int team, Unit unit)
    {
        // The arguments are positional: name, 3, "FR", team and playerId in their slots. The
        // remaining ones are zero, false, default or empty.
        TankData data = new TankData(name, 3, "FR", false, default(SocialPlatform), string.Empty, unit.Settings.Clone(),
            0, 0, team, false, playerId, false, string.Empty, unit);
        return StaticContainer.GameManager.CreateVehicle(data, unit.ID, false);
    }
}
