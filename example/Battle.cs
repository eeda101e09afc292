using System;
using RENRELOR;
using UnityEngine;

/// <summary>
/// The servers' and the player's part in one battle: the room fills, the player picks a unit, an
/// enemy is destroyed, and the battle ends by GameController's rules.
/// </summary>
public static class Battle
{
    public static void Run()
    {
        Host.Clear();
        PhotonNetwork.CreateRoom("Battle");
        BattleScene.Load();
        StaticType.GameController.AddSubscriber(new Printer("GameController"));
        StaticType.Master.AddSubscriber(new Printer("Master"));
        BattleScene.Serve(0);
        Host.Step(0.1f);
        Console.WriteLine("Stage with {0} player: {1}", PhotonNetwork.room.PlayerCount, StaticContainer.Master.Stage);
        PhotonPlayer enemyPlayer = PhotonServer.AddPlayer();
        Console.WriteLine("Stage with {0} players: {1}", PhotonNetwork.room.PlayerCount, StaticContainer.Master.Stage);

        StaticType.UI.Instance().Event(Message.UnitBattleSelected, 12);
        IUnitBehaviour mine = StaticContainer.BattleController.CurrentUnit;
        Console.WriteLine("GameManager created {0}: unit {1}, team {2}, {3}", mine.Data.playerName, mine.UnitBattle.ID, mine.Team,
            mine.Settings.ToLineString(Setting.HP, Setting.Damage));

        IUnitBehaviour enemy = BattleScene.Spawn(enemyPlayer.ID, "Enemy", 1, BattleScene.Tank(21, "Panther", Status.Bought, 120));
        Host.Frames(10, 0.1f);
        enemy.Settings[Setting.HP].Current = 0;
        Dispatcher.Send(EventId.TankKilled, new EventInfo_II(enemyPlayer.ID, mine.Data.playerId), Dispatcher.EventTargetType.Local);
        Host.Frames(40, 0.1f);
    }
}
