/*
 * Drives a MasterController in a one-room battle scene: the constructor creates the room, loads
 * and serves the scene and steps one frame, and each test then adds or removes players through
 * PhotonServer to check the stage change, unit creation, timer ownership and disconnect messages.
 */
using RENRELOR;
using RENRELOR.NET;
using UnityEngine;
using Xunit;

public class MasterTests
{
    readonly MasterController master;

    public MasterTests()
    {
        Host.Clear();
        PhotonNetwork.CreateRoom("Battle");
        BattleScene.Load();
        BattleScene.Serve(1);
        master = StaticType.Master.Instance<MasterController>();
        Host.Step(0.1f);
    }

    [Fact]
    public void TheBattleStartsWithEnoughPlayersAndChooseCreatesTheVehicle()
    {
        Assert.Equal(Stage.Waiting, master.Stage);
        PhotonServer.AddPlayer();
        // A second player is enough to move the stage from Waiting to Battle.
        Assert.Equal(Stage.Battle, master.Stage);

        // The clan is set only around the selection message and cleared right after, so the
        // "Wolves" in the assertion was taken at selection time.
        ProfileInfo.Clan = new Clan { Name = "Wolves" };
        StaticType.UI.Instance().Event(Message.UnitBattleSelected, 12);
        ProfileInfo.Clan = null;
        IUnitBehaviour unit = StaticContainer.BattleController.CurrentUnit;
        Assert.Equal(new object[] { "Player", 5, 1001, 1, "Wolves", 12 },
            new object[] { unit.Data.playerName, unit.Data.level, unit.Data.playerId, unit.Data.teamId, unit.Data.clanName, unit.UnitBattle.ID });
        Assert.Equal(1, master.Team);
        Assert.Same(StaticContainer.MainData.GetUnitBattle(12), StaticType.GameManager.Instance<GameManager>().MainVehicle);
        Assert.Equal(true, PhotonNetwork.player.CustomProperties["ex"]);
        // Dropping the battle unit's HP to 1 leaves the stored unit at 160, so the battle unit is
        // expected to hold its own settings.
        unit.Settings[Setting.HP].Current = 1;
        Assert.Equal(160, StaticContainer.MainData.GetUnitBattle(12).Settings[Setting.HP].Current);
    }

    [Fact]
    public void OnlyTheMasterRunsTheTimerAndClosesTheRoom()
    {
        PhotonPlayer other = PhotonServer.AddPlayer();
        Host.Frames(10, 1f);
        Assert.Equal(10, master.Timer.Current, 2);
        Assert.True(PhotonNetwork.room.IsOpen);
        // Ten one-second frames give a timer of 10 with the room open; 51 more, 61 seconds in all,
        // close it.
        Host.Frames(51, 1f);
        Assert.False(PhotonNetwork.room.IsOpen);

        MasterController remote = new GameObject("Remote").AddComponent<MasterController>();
        PhotonServer.SerializeView(master, remote);
        Assert.Equal(master.Timer.Current, remote.Timer.Current);

        // While another player is master, this controller's timer stands still; once that player
        // leaves, five frames add five seconds again.
        PhotonNetwork.SetMasterClient(other);
        float timer = master.Timer.Current;
        Host.Frames(5, 1f);
        Assert.Equal(timer, master.Timer.Current);
        PhotonServer.RemovePlayer(other);
        Host.Frames(5, 1f);
        Assert.Equal(timer + 5, master.Timer.Current, 2);
    }

    [Fact]
    public void ADisconnectedPlayerIsAnnouncedWithNameTeamAndId()
    {
        Recorder recorder = Recorder.On(StaticType.Master);
        PhotonPlayer enemy = PhotonServer.AddPlayer();
        BattleScene.Spawn(enemy.ID, "Enemy", 0, BattleScene.Tank(21, "Panther", Status.Bought, 120));
        PhotonServer.RemovePlayer(enemy);
        Assert.Equal(new object[] { "Enemy", 0, enemy.ID }, recorder.Of(Message.Disconnected)[0]);
        // A player with no spawned unit leaves without a Disconnected message.
        PhotonServer.RemovePlayer(PhotonServer.AddPlayer());
        Assert.Single(recorder.Of(Message.Disconnected));
    }
}
