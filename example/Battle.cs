/*
 * Plays one battle from the room to the end. Run creates a Photon room, loads BattleScene and
 * serves team 0, then adds a second player to reach the Master's count of two. It selects unit 12
 * and passes that unit to PlayCamera. PlayCamera checks follow, aim, mouse yaw, zoom, the shot
 * effect, the focus trigger and quality in turn, all against the rig built by BattleScene. Run
 * then zeroes the enemy's HP, sends TankKilled and runs 40 frames for GameController to react.
 */
using System;
using RENRELOR;
using UnityEngine;

/// <summary>
/// The servers' and the player's part in one battle: the room fills, the player picks a unit and
/// plays it with the camera, an enemy is destroyed, and the battle ends by GameController's rules.
/// </summary>
public static class Battle
{
    public static void Run()
    {
        Host.Clear();
        // Level 2 is one of Foliage's allowed levels {2, 3}, so foliage is kept until PlayCamera
        // sets level 0.
        QualitySettings.SetQualityLevel(2);
        PhotonNetwork.CreateRoom("Battle");
        BattleScene.Load();
        StaticType.GameController.AddSubscriber(new Printer("GameController"));
        StaticType.Master.AddSubscriber(new Printer("Master"));
        BattleScene.Serve(0);
        Host.Step(0.1f);
        // At this point the room has one player, fewer than the countPlayersForStart of 2.
        Console.WriteLine("Stage with {0} player: {1}", PhotonNetwork.room.PlayerCount, StaticContainer.Master.Stage);
        // The second player reaches the required two.
        PhotonPlayer enemyPlayer = PhotonServer.AddPlayer();
        Console.WriteLine("Stage with {0} players: {1}", PhotonNetwork.room.PlayerCount, StaticContainer.Master.Stage);

        // Unit 12 is the bought KV-1 with 160 HP, so its Damage is 160 / 4 = 40.
        StaticType.UI.Instance().Event(Message.UnitBattleSelected, 12);
        IUnitBehaviour mine = StaticContainer.BattleController.CurrentUnit;
        Console.WriteLine("GameManager created {0}: unit {1}, team {2}, {3}", mine.Data.playerName, mine.UnitBattle.ID, mine.Team,
            mine.Settings.ToLineString(Setting.HP, Setting.Damage));
        PlayCamera(mine, enemyPlayer);

        IUnitBehaviour enemy = StaticContainer.BattleController.GetUnitByPlayerID(enemyPlayer.ID);
        // HP is set to 0 before the kill event is sent.
        enemy.Settings[Setting.HP].Current = 0;
        // The event carries the victim first and the killer second, and is dispatched only
        // locally.
        Dispatcher.Send(EventId.TankKilled, new EventInfo_II(enemyPlayer.ID, mine.Data.playerId), Dispatcher.EventTargetType.Local);
        Host.Frames(40, 0.1f);
    }

    static void PlayCamera(IUnitBehaviour mine, PhotonPlayer enemyPlayer)
    {
        CameraBehavior camera = StaticType.MainCamera.Instance<CameraBehavior>();
        Transform rig = camera.transform;
        // 10 frames of 0.1 s give the rig one second to follow the moved unit.
        mine.Transform.position = new Vector3(5, 0, 0);
        Host.Frames(10, 0.1f);
        Console.WriteLine("Camera follows {0}: rig at {1}, unit at {2}, camera at {3}", camera.CurrentTarget.Data.playerName, rig.position,
            mine.Transform.position, camera.Camera.transform.position);

        // The enemy is on team 1 with 120 HP. It is placed 40 units along z from the player's unit
        // at the same x.
        IUnitBehaviour enemy = BattleScene.Spawn(enemyPlayer.ID, "Enemy", 1, BattleScene.Tank(21, "Panther", Status.Bought, 120));
        enemy.Transform.position = new Vector3(5, 0, 40);
        Host.Frames(2, 0.1f);
        Console.WriteLine("Aimed at: {0}, marked {1}, class indicator on player {2}", mine.AimingBehaviour.AimPoint.Target.Data.playerName,
            ((VehicleController)enemy).Marked, StaticType.UnitClassIndicators.Instance<UnitClassIndicators>().Aimed);

        // The axis is held at 1 for 10 frames of 0.1 s, which is 1 s, then released.
        UnityEngine.Input.SetAxis("Mouse X", 1);
        Host.Frames(10, 0.1f);
        UnityEngine.Input.SetAxis("Mouse X", 0);
        Console.WriteLine("Mouse X held for 1 s: camera yaw {0:F1}", camera.Camera.transform.eulerAngles.y);

        // Zoom is pressed, then pressed again. One second of frames follows each press before the
        // zoom and field of view are read.
        UnityEngine.Input.PressButton("Zoom");
        Host.Frames(10, 0.1f);
        Console.WriteLine("Zoom pressed: zoom {0}, field of view {1}", camera.Zoom, camera.Camera.fieldOfView);
        UnityEngine.Input.PressButton("Zoom");
        Host.Frames(10, 0.1f);
        Console.WriteLine("Zoom pressed again: zoom {0}, field of view {1}", camera.Zoom, camera.Camera.fieldOfView);

        // The field of view is read right after the shot and again after 4 frames (0.4 s), which
        // is longer than CameraEffects' time of 0.3 s.
        mine.Weapon.Event(Message.WeaponUsed);
        Console.WriteLine("Shot: field of view {0}", camera.Camera.fieldOfView);
        Host.Frames(4, 0.1f);
        Console.WriteLine("After the shot effect: field of view {0}", camera.Camera.fieldOfView);

        GameObject trigger = GameObject.Find("FocusTrigger");
        // The trigger sits at (-40, 0, -40), far from the unit. OnTriggerEnter is therefore sent
        // directly with the unit's collider.
        trigger.SendMessage("OnTriggerEnter", mine.Transform.GetComponent<Collider>());
        // 12 frames are 1.2 s, past the trigger's delay of 0.5 s and timer of 1 s. The later 40
        // frames add 4 s.
        Host.Frames(12, 0.1f);
        Console.WriteLine("Camera trigger entered: trigger active {0}, rig at {1}, camera looks along {2}", trigger.activeSelf, rig.position,
            camera.Camera.transform.forward);
        Host.Frames(40, 0.1f);
        Console.WriteLine("Focus over: rig at {0}, camera looks along {1}", rig.position, camera.Camera.transform.forward);

        Options options = StaticType.Options.Instance<Options>();
        // Level 0 is not in Foliage's {2, 3}.
        options.SetParameter(GameSettingsParameter.QualityLevel, 0);
        Host.Step(0.1f);
        Console.WriteLine("Quality level 0: foliage {0}", GameObject.Find("Foliage") == null ? "destroyed" : "kept");
    }
}
