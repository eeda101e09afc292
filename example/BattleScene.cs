using RENRELOR;
using RENRELOR.NET;
using UnityEngine;

/// <summary>
/// Loads the battle scene as Unity would: the services, then the scene's components with their
/// serialized fields.
/// </summary>
public static class BattleScene
{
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
        services.AddComponent<Connector>();
        services.AddComponent<SocialSettings>();
        services.AddComponent<UI>();

        MasterController master = new GameObject("Master").AddComponent<MasterController>();
        Host.Set(master, "countPlayersForStart", 2);
        Host.Set(master, "timeToCloseRoom", 60);
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        Host.Set(game, "timerAutoChoose", 30);
    }

    /// <summary>
    /// What the server gives on entering the battle: the hangar units, the profile and the team.
    /// </summary>
    public static void Serve(int team)
    {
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
        StaticContainer.GameManager.Team = team;
    }

    public static Unit Tank(int id, string name, Status status, float hp)
    {
        UnitSettings settings = new UnitSettings();
        settings[Setting.HP] = new Clamper(hp, 0, hp);
        settings[Setting.MovingSpeed] = new Clamper(10, 0, 12);
        settings[Setting.Damage] = new Clamper(hp / 4, 0, hp);
        return new Unit(id, name, status, settings);
    }

    /// <summary>
    /// The battle server spawns another player's vehicle.
    /// </summary>
    public static IUnitBehaviour Spawn(int playerId, string name, int team, Unit unit)
    {
        TankData data = new TankData(name, 3, "FR", false, default(SocialPlatform), string.Empty, unit.Settings.Clone(),
            0, 0, team, false, playerId, false, string.Empty, unit);
        return StaticContainer.GameManager.CreateVehicle(data, unit.ID, false);
    }
}
