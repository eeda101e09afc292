/*
 * Tests for battle aiming: where the sight lands, which unit the camera hit marks, capture on
 * Android, and bots. Each test gets a fresh battle from TestBattle.Start in a field initializer,
 * with a Recorder subscribed to the own vehicle. Time is moved on with Host.Frames or Host.Step
 * before the AimPoint and the marks are checked.
 */
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using UnityEngine;
using Xunit;

public class AimingTests
{
    /// <summary>
    /// Field initializers run before the constructor, so the battle already exists when the
    /// recorder is subscribed.
    /// </summary>
    readonly VehicleController mine = TestBattle.Start();
    readonly Recorder own = new Recorder();

    public AimingTests()
    {
        mine.AddSubscriber(own);
    }

    [Fact]
    public void TheSightFollowsTheHitOrMaxDistanceAhead()
    {
        // With nothing ahead the sight sits 500 units straight out from the cannon end. The second
        // check expects z 27 for an enemy placed at z 30, so the sight rests on the hit surface,
        // three units short of the unit's position.
        Host.Frames(2, 0.1f);
        Assert.Equal(mine.CannonEnd.position + Vector3.forward * 500, mine.Aimer.Position);
        TestBattle.Enemy(7, new Vector3(0, 0, 30));
        Host.Frames(2, 0.1f);
        Assert.Equal(new Vector3(0, mine.CannonEnd.position.y, 27), mine.Aimer.Position);
    }

    [Fact]
    public void TheCameraHitOnAnEnemyMarksItOnceAndDeathResetsIt()
    {
        // This unit is made with a third argument of 0 and stands straight ahead, yet no target is
        // expected for it.
        VehicleController friend = TestBattle.Enemy(6, new Vector3(0, 0, 20), 0);
        Host.Frames(2, 0.1f);
        Assert.Null(mine.AimingBehaviour.AimPoint.Target);

        friend.transform.position = new Vector3(50, 0, 0);
        VehicleController enemy = TestBattle.Enemy(7, new Vector3(0, 0, 30));
        Host.Frames(3, 0.1f);
        Assert.Same(enemy, mine.AimingBehaviour.AimPoint.Target);
        Assert.True(enemy.Marked);
        Assert.True(StaticType.TeamManager.Instance<TeamManager>().Aimed[enemy]);
        Assert.Equal(7, StaticType.UnitClassIndicators.Instance<UnitClassIndicators>().Aimed);
        // Three frames still give exactly one SetAimed message, and it carries the enemy.
        Assert.Same(enemy, Assert.Single(own.Of(Message.SetAimed))[0]);

        // Death of the own unit clears both the target and the mark, and the last SetAimed is sent
        // with no parameters.
        mine.HPSystem.Event(Message.Death);
        Assert.Null(mine.AimingBehaviour.AimPoint.Target);
        Assert.False(enemy.Marked);
        Assert.Empty(own.Of(Message.SetAimed).Last());
    }

    [Fact]
    public void MobileCaptureTakesTheEnemyInTheConeWithAClearLine()
    {
        Application.platform = RuntimePlatform.Android;
        List<EventInfo_IIB> aimed = new List<EventInfo_IIB>();
        System.Action<EventId, EventInfo> handler = (id, info) => aimed.Add((EventInfo_IIB)info);
        Dispatcher.Subscribe(EventId.TargetAimed, handler);
        VehicleController wide = TestBattle.Enemy(7, new Vector3(30, 0, 30));
        VehicleController far = TestBattle.Enemy(8, new Vector3(0, 0, 1600));
        Host.Frames(2, 0.1f);
        // Neither the enemy at 30,0,30, which is 45 degrees off the forward axis, nor the one 1600
        // ahead is captured.
        Assert.Null(mine.AimingBehaviour.AimPoint.Target);

        VehicleController ahead = TestBattle.Enemy(9, new Vector3(2, 0, 40));
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>().size = new Vector3(20, 10, 1);
        wall.transform.position = new Vector3(0, 0, 20);
        Host.Frames(2, 0.1f);
        // The wall is 20 wide and stands at z 20, between the own unit and the enemy at 2,0,40, so
        // there is still no target.
        Assert.Null(mine.AimingBehaviour.AimPoint.Target);

        Object.DestroyImmediate(wall);
        Host.Step(0.1f);
        Dispatcher.Unsubscribe(EventId.TargetAimed, handler);
        Assert.Same(ahead, mine.AimingBehaviour.AimPoint.Target);
        // The captured aim point is one unit above the target's position.
        Assert.Equal(ahead.transform.position + Vector3.up, mine.AimingBehaviour.AimPoint.point);
        // The TargetAimed event carries the own player id, then the target id 9, then a true flag.
        Assert.Equal(new[] { mine.Data.playerId, 9 }, new[] { aimed.Last().int1, aimed.Last().int2 });
        Assert.True(aimed.Last().bool1);

        ((AimingBehaviour)mine.AimingBehaviour).ShotPoint = null;
        // With ShotPoint cleared, the captured target is still held after the next step.
        Host.Step(0.1f);
        Assert.Same(ahead, mine.AimingBehaviour.AimPoint.Target);
    }

    [Fact]
    public void BotsNeverMarkTheirTargets()
    {
        VehicleController bot = TestBattle.Enemy(7, new Vector3(0, 0, 30));
        // The bot is turned 180 degrees so that it faces the own unit at the origin.
        bot.transform.rotation = Quaternion.Euler(0, 180, 0);
        bot.IsBot = true;
        Host.Step(0.1f);
        Assert.Same(mine, bot.AimingBehaviour.AimPoint.Target);
        Assert.False(mine.Marked);

        VehicleController player = TestBattle.Enemy(8, new Vector3(0, 0, 30));
        player.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The same setup without IsBot does mark the own unit.
        Host.Step(0.1f);
        Assert.True(mine.Marked);
    }
}
