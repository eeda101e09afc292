/*
 * Tests for the battle camera: following the own unit, turning with input, zoom, spectator mode,
 * shake, settings and cheats, slow motion after a kill, per-step hit reports, shot recoil, focus
 * triggers and the quality activator. Each test starts a fresh battle through TestBattle.Start in
 * a field initializer and reads private camera parts and fields by name through TestBattle.Field.
 * Input is faked with the Input stub's SetAxis and PressButton, and time moves on through
 * Host.Frames and Host.Step at 0.1 seconds a frame.
 */
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using RENRELOR.CONSOLE;
using UnityEngine;
using Xunit;

public class CameraTests
{
    readonly VehicleController mine = TestBattle.Start();
    readonly CameraBehavior camera = TestBattle.Camera;

    /// <summary>
    /// Reads a private Transform field of the camera by its name.
    /// </summary>
    Transform Part(string name) { return TestBattle.Field<Transform>(camera, name); }

    [Fact]
    public void FollowsTheUnitAndTurnsWithDeviceInputWithinThePitchLimits()
    {
        mine.transform.position = new Vector3(5, 0, 0);
        Host.Frames(10, 0.1f);
        Assert.Same(mine, camera.CurrentTarget);
        // After ten frames the rig is at -2 on z and the camera 2.5 above its parent.
        Assert.Equal(-2, camera.transform.position.z, 1);
        Assert.Equal(2.5f, camera.Camera.transform.localPosition.y, 3);

        UnityEngine.Input.SetAxis("Mouse X", 1);
        Host.Frames(10, 0.1f);
        // A full Mouse X axis held for ten 0.1-second frames gives 112.5 degrees of yaw.
        Assert.Equal(112.5f, Part("rotationTransform").localEulerAngles.y, 1);

        // While Cursor is held, the same axis leaves the yaw unchanged.
        UnityEngine.Input.PressButton("Cursor");
        Host.Frames(10, 0.1f);
        Assert.Equal(112.5f, Part("rotationTransform").localEulerAngles.y, 1);
        UnityEngine.Input.ReleaseButton("Cursor");
        UnityEngine.Input.SetAxis("Mouse X", 0);

        UnityEngine.Input.SetAxis("Mouse Y", -1);
        Host.Frames(12, 0.1f);
        UnityEngine.Input.SetAxis("Mouse Y", 0);
        // Holding Mouse Y at -1 for twelve frames leaves the pitch at 52.5 degrees, the limit this
        // test expects.
        Assert.Equal(52.5f, Part("joint").localEulerAngles.x, 1);
    }

    [Fact]
    public void ZoomsByButtonEventAndScrollReachingTheFieldOfView()
    {
        List<bool> zoomed = new List<bool>();
        System.Action<EventId, EventInfo> handler = (id, info) => zoomed.Add(((EventInfo_B)info).bool1);
        Dispatcher.Subscribe(EventId.ZoomStateChanged, handler);
        Recorder recorder = new Recorder();
        camera.AddSubscriber(recorder);

        // Zoom narrows the field of view from 60 to 30 and moves the camera to the cannon's
        // position.
        UnityEngine.Input.PressButton("Zoom");
        Host.Frames(6, 0.1f);
        Assert.True(camera.Zoom);
        Assert.Equal(30, camera.Camera.fieldOfView);
        Assert.Equal(mine.Cannon.position, camera.Camera.transform.position);

        // A ChangeZoomState dispatcher event turns zoom back off.
        Dispatcher.Send(EventId.ChangeZoomState, new EventInfo_SimpleEvent());
        Host.Frames(6, 0.1f);
        Assert.False(camera.Zoom);
        Assert.Equal(60, camera.Camera.fieldOfView);

        // Three frames of scrolling up zoom in and one frame of scrolling down zooms out. Each
        // change is reported once on the dispatcher and once as CameraStateSwitched.
        UnityEngine.Input.SetAxis("Mouse Scroll", 1);
        Host.Frames(3, 0.1f);
        UnityEngine.Input.SetAxis("Mouse Scroll", 0);
        Host.Frames(6, 0.1f);
        Assert.True(camera.Zoom);
        UnityEngine.Input.SetAxis("Mouse Scroll", -1);
        Host.Frames(1, 0.1f);
        UnityEngine.Input.SetAxis("Mouse Scroll", 0);
        Host.Frames(6, 0.1f);
        Dispatcher.Unsubscribe(EventId.ZoomStateChanged, handler);
        Assert.False(camera.Zoom);
        Assert.Equal(new[] { true, false, true, false }, zoomed);
        Assert.Equal(new object[] { true, false, true, false }, recorder.Of(Message.CameraStateSwitched).Select(p => p[0]));
    }

    [Fact]
    public void SpectatorCyclesTheUnitsWhenTheOwnIsGone()
    {
        VehicleController a = TestBattle.Enemy(7, new Vector3(0, 0, 30));
        VehicleController b = TestBattle.Enemy(8, new Vector3(0, 0, 60));
        TestBattle.Enemy(9, new Vector3(0, 0, 90)).enabled = false;
        UnityEngine.Input.PressButton("Spectator");
        Host.Step(0.1f);
        // Pressing Spectator while the own unit is enabled keeps the camera on it.
        Assert.Same(mine, camera.CurrentTarget);

        mine.enabled = false;
        List<IUnitBehaviour> seen = new List<IUnitBehaviour>();
        foreach (string button in new[] { "Spectator", "Next", "Next" })
        {
            UnityEngine.Input.PressButton(button);
            Host.Step(0.1f);
            seen.Add(camera.CurrentTarget);
        }
        // Once the own unit is disabled, the expected sequence is a, then b, then the own unit
        // again. The disabled unit 9 never comes up.
        Assert.Equal(new IUnitBehaviour[] { a, b, mine }, seen);
        Assert.True(camera.SpectatorMode);
    }

    [Fact]
    public void BigHitsShakeAndSettingsAndCheatsApply()
    {
        Transform joint = Part("joint");
        // A hit of 80 leaves the joint still and one of 150 shakes it. Four more frames bring it
        // back to zero.
        mine.HPSystem.Event(Message.Hit, 80, new Clamper(1000, 0, 1000));
        Host.Step(0.1f);
        Assert.Equal(Vector3.zero, joint.localPosition);
        mine.HPSystem.Event(Message.Hit, 150, new Clamper(1000, 0, 1000));
        Host.Step(0.1f);
        Assert.NotEqual(Vector3.zero, joint.localPosition);
        Host.Frames(4, 0.1f);
        Assert.Equal(Vector3.zero, joint.localPosition);

        PostProcessingSettings post = TestBattle.Field<PostProcessingSettings>(camera, "postProcessingSettings");
        // Post-processing starts enabled for map 3 with a far clip plane of 600. A clipping
        // setting of 300 and a textures setting of 1 set the far plane to 300 and turn
        // post-processing off.
        Assert.Equal(new object[] { true, 3, 600f }, new object[] { post.Enabled, post.MapId, camera.Camera.farClipPlane });
        Options options = StaticType.Options.Instance<Options>();
        options.SetParameter(GameSettingsParameter.ClippingPlanes, 300);
        options.SetParameter(GameSettingsParameter.Textures, 1);
        Assert.Equal(300, camera.Camera.farClipPlane);
        Assert.False(post.Enabled);

        // The camera is used through IStatic to send cheats by Reaction.
        IStatic console = camera;
        console.Reaction(Message.Cheat, Cheat.PostProcess, 1f);
        Assert.True(post.Enabled);
        // Camera mode 3 hides the camera object, and mode 1 shows it again.
        console.Reaction(Message.Cheat, Cheat.CameraMode, 3f);
        Assert.False(camera.Camera.gameObject.activeSelf);
        console.Reaction(Message.Cheat, Cheat.CameraMode, 1f);
        Assert.True(camera.Camera.gameObject.activeSelf);
        console.Reaction(Message.Cheat, Cheat.CameraSmooth, 7f);
        Assert.Equal(7f, TestBattle.Field<float>(camera, "cameraSmooth"));

        // With CameraLock on and Horizontal held, sixty frames leave the yaw at 45 degrees.
        options.SetParameter(GameSettingsParameter.CameraLock, 1);
        UnityEngine.Input.SetAxis("Horizontal", 1);
        Host.Frames(60, 0.1f);
        Assert.Equal(45, Part("rotationTransform").localEulerAngles.y, 0);
    }

    [Fact]
    public void AKillByTheOwnUnitSlowsTimeThenFollowsTheOther()
    {
        VehicleController enemy = TestBattle.Enemy(7, new Vector3(0, 0, 30));
        // A TankKilled with the own player id first and 7 second slows time to 0.1 and stops
        // rotations. Sixty frames later the camera follows the enemy, time is back to 1 and
        // rotations are on again. With the ids the other way round, time stays at 1.
        Dispatcher.Send(EventId.TankKilled, new EventInfo_II(mine.Data.playerId, 7));
        Host.Frames(4, 0.1f);
        Assert.Equal(0.1f, Time.timeScale, 3);
        Assert.False(TestBattle.Field<bool>(camera, "enableRotations"));
        Host.Frames(60, 0.1f);
        Assert.Same(enemy, camera.CurrentTarget);
        Assert.Equal(1, Time.timeScale);
        Assert.True(TestBattle.Field<bool>(camera, "enableRotations"));

        Dispatcher.Send(EventId.TankKilled, new EventInfo_II(7, mine.Data.playerId));
        Host.Step(0.1f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EachPhysicsStepReportsTheCameraPoint()
    {
        Recorder recorder = new Recorder();
        camera.AddSubscriber(recorder);
        Host.Frames(3, 0.1f);
        object[][] points = recorder.Of(Message.CameraChangedPoint);
        // Each of the three frames gives one CameraChangedPoint. With nothing ahead, the point is
        // 500 units in front of the camera on z.
        Assert.Equal(3, points.Length);
        Assert.Equal(500, ((Vector3)points[2][0] - camera.Camera.transform.position).z, 0);

        TestBattle.Enemy(7, new Vector3(0, 0, 30));
        Host.Step(0.1f);
        RaycastHit hit = (RaycastHit)recorder.Of(Message.CameraChangedPoint).Last()[1];
        // The hit on the enemy at z 30 lands at z 27, and its distance is passed on to the
        // post-processing Distance.
        Assert.Equal(27, hit.point.z, 3);
        Assert.Equal(hit.distance, TestBattle.Field<PostProcessingSettings>(camera, "postProcessingSettings").Distance);
    }

    [Fact]
    public void AShotKicksTheCameraBackAndWidensTheView()
    {
        Host.Frames(10, 0.1f);
        Vector3 before = camera.Camera.transform.localPosition;
        mine.Weapon.Event(Message.WeaponUsed);
        // A shot widens the view by one degree to 61 and moves the camera back 2.5 on z at once.
        // Three frames later the view is back at 60 and the camera is no further forward than
        // before.
        Assert.Equal(61, camera.Camera.fieldOfView);
        Assert.Equal(before.z - 2.5f, camera.Camera.transform.localPosition.z, 3);
        Host.Frames(3, 0.1f);
        Assert.Equal(60, camera.Camera.fieldOfView);
        Assert.True(camera.Camera.transform.localPosition.z <= before.z + 0.001f);

        UnityEngine.Input.PressButton("Zoom");
        Host.Frames(4, 0.1f);
        mine.Weapon.Event(Message.WeaponUsed);
        Host.Frames(3, 0.1f);
        // While zoomed, a shot leaves the view at 30 once three frames have passed.
        Assert.Equal(30, camera.Camera.fieldOfView);
    }

    [Fact]
    public void TheOwnUnitInACameraTriggerFocusesTheCameraThenRestoresIt()
    {
        // Recorder.On listens to the trigger system, where CameraFocus is sent.
        Recorder recorder = Recorder.On(StaticType.TriggerSystem);
        GameObject trigger = GameObject.Find("FocusTrigger");
        Host.Frames(10, 0.1f);
        Quaternion rotation = camera.Camera.transform.localRotation;
        // Another unit's collider leaves the trigger active. The own unit's collider deactivates
        // it and sends one CameraFocus with the tower, the focus point, and 1, 0.5 and 3.
        trigger.SendMessage("OnTriggerEnter", TestBattle.Enemy(7, new Vector3(0, 0, 30)).GetComponent<Collider>());
        Assert.True(trigger.activeSelf);

        trigger.SendMessage("OnTriggerEnter", mine.GetComponent<Collider>());
        Assert.False(trigger.activeSelf);
        object[] focus = recorder.Of(Message.CameraFocus).Single();
        Assert.Equal(new object[] { GameObject.Find("Tower").transform, GameObject.Find("FocusPoint").transform, 1f, 0.5f, 3f }, focus);
        Host.Frames(12, 0.1f);
        // Twelve frames later the rig is at 10,0,8 and faces within 30 degrees of the tower. Forty
        // more bring it back to 0,0,-2 with its earlier rotation.
        Assert.True((new Vector3(10, 0, 8) - camera.transform.position).magnitude < 0.01f);
        Assert.True(Vector3.Angle(camera.Camera.transform.forward, GameObject.Find("Tower").transform.position - camera.Camera.transform.position) < 30);
        Host.Frames(40, 0.1f);
        Assert.True((new Vector3(0, 0, -2) - camera.transform.position).magnitude < 0.05f);
        Assert.True(Quaternion.Angle(rotation, camera.Camera.transform.localRotation) < 0.01f);
    }

    [Fact]
    public void TheQualityActivatorDestroysItsObjectOutsideItsQualities()
    {
        ActivatorByQuality quality = GameObject.Find("Foliage").GetComponent<ActivatorByQuality>();
        // Rocks lists only quality 2 for its default parameter. Never lists no quality for
        // QualityLevel and is destroyed on the first step.
        ActivatorByQuality textures = Host.Add<ActivatorByQuality>(new GameObject("Rocks"), "availableQualities", new List<int> { 2 });
        ActivatorByQuality never = Host.Add<ActivatorByQuality>(new GameObject("Never"), "availableQualities", new List<int>(), "parameter", GameSettingsParameter.QualityLevel);
        Host.Step(0.1f);
        Assert.True(quality != null && textures != null);
        Assert.True(never == null);

        // Quality level 1 destroys Foliage. Rocks survives until the Textures setting becomes 3.
        QualitySettings.SetQualityLevel(1);
        Options options = StaticType.Options.Instance<Options>();
        options.SetParameter(GameSettingsParameter.ClippingPlanes, 300);
        options.SetParameter(GameSettingsParameter.JoystickSens, 0);
        Host.Step(0.1f);
        Assert.True(quality == null);
        Assert.True(textures != null);
        options.SetParameter(GameSettingsParameter.Textures, 3);
        Host.Step(0.1f);
        Assert.True(textures == null);
    }
}
