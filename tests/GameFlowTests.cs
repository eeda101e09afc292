/*
 * Tests for the battle game controller: how a kill, a timeout, a message box or a base capture
 * ends the battle, how the unit selection window opens and auto-chooses, offline mode, and the
 * cursor, score and debug overlay messages. The constructor clears the host, goes online, creates
 * the Battle room, loads the battle scene, adds one server player and records what the
 * GameController sends. Each test then serves the scene with a team index and steps time.
 */
using System.Linq;
using RENRELOR;
using RENRELOR.CONSOLE;
using UnityEngine;
using Xunit;

public class GameFlowTests
{
    readonly Recorder game;

    public GameFlowTests()
    {
        Host.Clear();
        PhotonNetwork.offlineMode = false;
        PhotonNetwork.CreateRoom("Battle");
        BattleScene.Load();
        PhotonServer.AddPlayer();
        game = Recorder.On(StaticType.GameController);
    }

    /// <summary>
    /// Selecting unit 11 through the UI makes it the battle controller's current unit, which is
    /// then returned.
    /// </summary>
    static IUnitBehaviour Mine()
    {
        StaticType.UI.Instance().Event(Message.UnitBattleSelected, 11);
        return StaticContainer.BattleController.CurrentUnit;
    }

    [Fact]
    public void AKillEndsTheBattleOnceWithTheResultTwoSecondsLater()
    {
        BattleScene.Serve(0);
        Host.Step(0.1f);
        IUnitBehaviour mine = Mine();
        // The enemy is player 7 on team 1 with unit id 21. Its HP is set to 0 before the kill
        // event.
        IUnitBehaviour enemy = BattleScene.Spawn(7, "Enemy", 1, BattleScene.Tank(21, "Panther", Status.Bought, 120));
        enemy.Settings[Setting.HP].Current = 0;
        Dispatcher.Send(EventId.TankKilled, new EventInfo_II(7, mine.Data.playerId));
        Host.Frames(40, 0.1f);
        StaticType.GameController.Instance().Reaction(Message.Timeout);
        Host.Frames(30, 0.1f);

        // Forty frames, a Timeout and thirty more frames still give a single PrepareToEndBattle: a
        // Victory with a false second value.
        object[] prepare = Assert.Single(game.Of(Message.PrepareToEndBattle));
        Assert.Equal(BattleResult.Victory, prepare[0]);
        Assert.Equal(false, prepare[1]);
        Assert.Same(StaticContainer.BattleController.GameStat, prepare[2]);
        // Drown is sent once, with the own unit, the enemy and 0.
        Assert.Equal(new object[] { mine, enemy, 0 }, Assert.Single(game.Of(Message.Drown)));
        object[] layout = game.Of(Message.LayoutRequest).Last();
        Assert.Equal(PSYWindow.EndBattle, layout[0]);
        IUIEndBattle end = (IUIEndBattle)layout[1];
        Assert.Equal(new[] { 1, 0, 1 }, new[] { end.Place, end.Damage, end.Kills });
        // The end-battle layout arrives about 2 seconds after PrepareToEndBattle, checked to one
        // decimal from the recorder's times.
        float prepared = game.Times[game.Received.FindIndex(r => r.Key == Message.PrepareToEndBattle)];
        Assert.Equal(2f, game.Times.Last() - prepared, 1);
        // The destroyed indicator for player 7 holds unit id 21.
        Assert.Equal(21, StaticType.UnitClassIndicators.Instance<UnitClassIndicators>().Destroyed[7]);
    }

    [Fact]
    public void TheDefeatedTeamIsTheOneWithNoLivingUnitAndKillsWaitForTheTutorial()
    {
        BattleScene.Serve(1);
        // With the battle tutorial not completed, the own unit's death sends Drown but no
        // PrepareToEndBattle. A Defeat comes only with UnitBattleDestroyed.
        StaticContainer.Profile.BattleTutorialCompleted = false;
        Host.Step(0.1f);
        IUnitBehaviour mine = Mine();
        BattleScene.Spawn(7, "Enemy", 0, BattleScene.Tank(21, "Panther", Status.Bought, 120));
        mine.Settings[Setting.HP].Current = 0;
        Dispatcher.Send(EventId.TankKilled, new EventInfo_II(mine.Data.playerId, 7));
        Host.Frames(2, 0.1f);
        Assert.Empty(game.Of(Message.PrepareToEndBattle));
        Assert.Equal(new object[] { StaticContainer.BattleController.GetUnitByPlayerID(7), mine, 1 }, game.Of(Message.Drown).Single());

        StaticType.GameManager.Instance().Event(Message.UnitBattleDestroyed);
        Assert.Equal(BattleResult.Defeat, game.Of(Message.PrepareToEndBattle).Single()[0]);
    }

    /// <summary>
    /// Timeout and MessageBoxResult give a Draw without capture. A capture by team 0 gives a
    /// Victory and one by team 1 a Defeat, both marked as captured.
    /// </summary>
    [Theory]
    [InlineData(Message.Timeout, -1, BattleResult.Draw, false)]
    [InlineData(Message.MessageBoxResult, -1, BattleResult.Draw, false)]
    [InlineData(Message.CapturedBase, 0, BattleResult.Victory, true)]
    [InlineData(Message.CapturedBase, 1, BattleResult.Defeat, true)]
    public void TimeoutsMessageBoxesAndCapturesEndTheBattle(Message message, int team, BattleResult result, bool captured)
    {
        BattleScene.Serve(0);
        Host.Step(0.1f);
        StaticType.GameController.Instance().Reaction(message, team);
        object[] prepare = game.Of(Message.PrepareToEndBattle).Single();
        Assert.Equal(new object[] { result, captured }, prepare.Take(2));
    }

    [Fact]
    public void UnitSelectionWaitsForTheTeamAndAutoChoosesUnlessAUnitWasCreated()
    {
        Host.Step(0.1f);
        Host.Frames(5, 0.1f);
        // Before the scene is served, no selection window opens.
        Assert.Empty(game.Of(Message.LayoutRequest));
        BattleScene.Serve(0);
        Host.Frames(2, 0.1f);
        object[] request = game.Of(Message.LayoutRequest).Single();
        Assert.Equal(PSYWindow.UnitSelection, request[0]);
        Assert.Equal(new[] { "T-34", "KV-1" }, ((System.Collections.Generic.List<IUIUnit>)request[1]).Select(u => u.Name));
        // The request holds T-34 and KV-1, then the cause, 30 and true.
        Assert.Equal(new object[] { WindowShowCause.UnitSelection, 30, true }, request.Skip(2));

        // 310 frames of 0.1 seconds make 31 seconds, past the 30 in the request. Unit 11 is chosen
        // automatically and is the only unit in the battle.
        Host.Frames(310, 0.1f);
        Assert.Equal(11, StaticContainer.BattleController.CurrentUnit.UnitBattle.ID);
        Assert.Single(StaticContainer.BattleController.Units);

        GameController controller = StaticType.GameController.Instance<GameController>();
        controller.RequestUnitSelection(WindowShowCause.UnitSelection);
        Host.Step(0.1f);
        StaticType.UI.Instance().Event(Message.UnitBattleSelected, 12);
        Host.Frames(310, 0.1f);
        Assert.Equal(12, StaticContainer.BattleController.CurrentUnit.UnitBattle.ID);
        // After a manual pick of 12, the wait keeps unit 12, and the last request's fifth value is
        // false.
        Assert.False((bool)game.Of(Message.LayoutRequest).Last()[4]);

        controller.BattleEnded = true;
        controller.RequestUnitSelection(WindowShowCause.UserInput);
        Host.Step(0.1f);
        // Once the battle has ended, a UserInput request opens no new window, so the count stays
        // at two.
        Assert.Equal(2, game.Of(Message.LayoutRequest).Length);
    }

    [Fact]
    public void OfflineModeOpensNoSelectionWindow()
    {
        // Replaces the constructor's online scene with an offline one. The flag is set back to
        // online before the assertion.
        Host.Clear();
        PhotonNetwork.offlineMode = true;
        BattleScene.Load();
        Recorder offline = Recorder.On(StaticType.GameController);
        BattleScene.Serve(0);
        Host.Frames(3, 0.1f);
        PhotonNetwork.offlineMode = false;
        Assert.Empty(offline.Of(Message.LayoutRequest));
    }

    [Fact]
    public void CursorScoreAndDebugOverlay()
    {
        BattleScene.Serve(0);
        Host.Step(0.1f);
        IStatic controller = StaticType.GameController.Instance();
        controller.Reaction(Message.Button, ButtonKey.Cursor, ButtonMode.Down);
        controller.Reaction(Message.Button, ButtonKey.Cursor, ButtonMode.Up);
        // Cursor down and up send EnableCursor true, then false.
        Assert.Equal(new[] { true, false }, game.Of(Message.EnableCursor).Select(p => (bool)p[0]));

        ScoreCounter.SetTeamScore(0, 3);
        ScoreCounter.SetTeamScore(1, 5);
        // Each team score change sends ScoreUpdate with both teams' scores.
        Assert.Equal(new object[] { 3, 5 }, game.Of(Message.ScoreUpdate).Last());

        Mine();
        BattleScene.Spawn(7, "Enemy", 1, BattleScene.Tank(21, "Panther", Status.Bought, 120));
        StaticType.GameManager.Instance().Event(Message.PlayerConnected);
        GUI.Drawn.Clear();
        Host.Step(0.1f);
        // Nothing is drawn until the DebugTeams cheat. After it there are two labels: a green one
        // showing HP 100/100, and a red one that starts with index 0 and the enemy's name.
        Assert.Empty(GUI.Drawn);
        controller.Reaction(Message.Cheat, Cheat.DebugTeams);
        Host.Step(0.1f);
        Assert.Equal(2, GUI.Drawn.Count);
        Assert.Contains("<color=green>", GUI.Drawn[0].Value);
        Assert.Contains("HP: 100/100", GUI.Drawn[0].Value);
        Assert.StartsWith("<size=24><color=red>[0] <color=cyan>Enemy</color>", GUI.Drawn[1].Value);
    }
}
