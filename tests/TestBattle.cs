/*
 * Sets up an online battle for tests: Start clears the host, points saved data at a unique temp
 * folder, creates a room, loads and serves the scene for one player and team, steps once, raises
 * the unit-selected event, and returns the player's current vehicle. Enemy spawns an opposing tank
 * at a position, Camera exposes the main camera, and Field reads private fields through
 * reflection.
 */
using System;
using System.IO;
using System.Reflection;
using RENRELOR;
using UnityEngine;

public static class TestBattle
{
    public static VehicleController Start(int team = 0)
    {
        Host.Clear();
        // A new Guid folder ("N" gives 32 hex digits with no dashes) keeps each run's saved data
        // apart.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "battle-tests", Guid.NewGuid().ToString("N"));
        Application.platform = RuntimePlatform.LinuxPlayer;
        QualitySettings.SetQualityLevel(2);
        PhotonNetwork.offlineMode = false;
        PhotonNetwork.CreateRoom("Battle");
        BattleScene.Load();
        PhotonServer.AddPlayer();
        BattleScene.Serve(team);
        Host.Step(0.1f);
        StaticType.UI.Instance().Event(Message.UnitBattleSelected, 12);
        return (VehicleController)StaticContainer.BattleController.CurrentUnit;
    }

    public static VehicleController Enemy(int playerId, Vector3 position, int team = 1)
    {
        // The enemy's tank id is 20 plus the player id, so player 3 gets tank 23.
        IUnitBehaviour enemy = BattleScene.Spawn(playerId, "Enemy" + playerId, team, BattleScene.Tank(20 + playerId, "Panther", Status.Bought, 120));
        enemy.Transform.position = position;
        return (VehicleController)enemy;
    }

    public static CameraBehavior Camera { get { return StaticType.MainCamera.Instance<CameraBehavior>(); } }

    public static T Field<T>(object target, string name)
    {
        // Only non-public instance fields found on the runtime type match; an unknown name makes
        // GetField return null and the call throw.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
