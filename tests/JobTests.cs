/*
 * Drives the shooting range through its frame loop: each test gets a freshly built scene, feeds it
 * lines as the console example does, then compares positions, the keyring, the message and printed
 * sounds with what those inputs should give. The scene, input, time and console are static, so the
 * assembly attribute turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene: inputs held for some frames, then the state read.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs Build, and its Clear, once per test.
    /// </summary>
    readonly ShootingRange range = ShootingRange.Build();

    void Run(params string[] lines) { foreach (var line in lines) range.Run(line); }
    static BulletBreak[] Balls() => Object.FindObjectsOfType<BulletBreak>().Where(b => b.doTime).ToArray();
    Text Message => range.camera.GetComponent<Text>();
    string[] Keyring => range.camera.GetComponent<Interact>().keyring;

    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Enumerable.Range(0, 3).All(a => Math.Abs(expected[a] - actual[a]) < 0.05f), $"expected {expected}, got {actual}");

    [Fact]
    public void WalksAlongTheBodysFacing()
    {
        // W moves 3 in 30 frames: 0.1 a frame, or 5 units a second at 0.02 s a frame.
        Run("30 W");
        Near(new Vector3(0, 1, 3), range.player.transform.position);
        // One frame of MouseX=18 turns the body a quarter turn to face +x, so 20 more frames of W
        // add 2 along x.
        Run("1 MouseX=18", "20 W");
        Near(new Vector3(2, 1, 3), range.player.transform.position);
    }

    [Fact]
    public void JumpsFromTheGroundButNotInTheAir()
    {
        var body = range.player.GetComponent<Rigidbody>();
        Run("1 Space", "10");
        Assert.True(range.player.transform.position.y > 1.3f);
        float falling = body.velocity.y;
        // This Space follows a line without it, so it is a new press; in the air it must not lift,
        // and gravity leaves the velocity lower than before.
        Run("1 Space");
        Assert.True(body.velocity.y < falling);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraUpTo100Degrees()
    {
        Run("1 MouseX=18", "10 MouseY=5");
        Near(new Vector3(1, 0, 0), range.player.transform.forward);
        // (-0.17, 0.98, 0) is (cos 100°, sin 100°, 0): with the body facing +x, the camera has
        // pitched up past straight up and stops at 100°.
        Near(new Vector3(-0.17f, 0.98f, 0), range.camera.transform.forward);
    }

    [Fact]
    public void AimsDownSightsWhileTheRightButtonIsHeld()
    {
        var hip = range.gun.transform.localPosition;
        Run("40 Mouse1");
        Near(range.gun.GetComponent<Aim>().endSL, range.gun.transform.localPosition);
        Run("60");
        Near(hip, range.gun.transform.localPosition);
        Run("10 Mouse1");
        var cut = range.gun.transform.localPosition;
        Run("1");
        Near(cut, range.gun.transform.localPosition);
    }

    [Fact]
    public void FiresOneBallPerPressAndReloadsAfterRelease()
    {
        var ballistic = range.gun.GetComponent<Ballistic>();
        var output = new StringWriter();
        Console.SetOut(output);
        int Lasers() => output.ToString().Split("Laser plays").Length - 1;
        Run("1 Mouse0");
        Near(ballistic.backS, range.slider.transform.localPosition);
        // Holding the button 10 more frames fires no second ball, and the one fired is past z 10.
        Run("10 Mouse0");
        Assert.True(Balls().Single().transform.position.z > 10);
        Assert.Equal(1, Lasers());
        // After release and 30 frames the slider is back at startS, and the next press fires
        // again.
        Run("30");
        Near(ballistic.startS, range.slider.transform.localPosition);
        Run("1 Mouse0");
        Assert.Equal(2, Lasers());
    }

    [Fact]
    public void ABallScoresOnceOnTheTargetAndGoesAtItsNextContact()
    {
        Run("1 Mouse0", "10");
        Assert.Equal(" Score: 1", range.score.GetComponent<Text>().text);
        Assert.Single(Balls());
        Run("40");
        Assert.Empty(Balls());
        Assert.Equal(" Score: 1", range.score.GetComponent<Text>().text);
    }

    [Fact]
    public void ABallThatMeetsNothingGoesAfterItsTime()
    {
        // Aimed upward, the ball meets nothing; it is still there 295 frames (5.9 s) after the
        // shot frame and gone within 10 frames more.
        Run("1 MouseY=10", "1 Mouse0", "295");
        Assert.Single(Balls());
        Run("10");
        Assert.Empty(Balls());
    }

    [Fact]
    public void PushShotPushesTheBoxItMeets()
    {
        // MouseX=36 is a half turn, facing the box at z -5; one frame of Mouse1 pushes it past z
        // -6.
        Run("1 MouseX=36", "1 Mouse1", "5");
        Assert.True(range.box.transform.position.z < -6);
    }

    [Fact]
    public void AimedAtNothingNeitherPushShotNorPDoesAnything()
    {
        Run("1 MouseY=10", "1 Mouse1 P", "10");
        Near(new Vector3(0, 1, -5), range.box.transform.position);
        Assert.All(Keyring, Assert.Null);
        Assert.Null(Message.text);
    }

    [Fact]
    public void PPicksUpTheKeycardAndTheMessageFadesAfterFiveSeconds()
    {
        Run("1 MouseX=-18", "1 P", "1");
        Assert.Equal("Blue Keycard", Keyring[0]);
        Assert.DoesNotContain(range.keycard.GetComponent<Item>(), Object.FindObjectsOfType<Item>());
        Assert.Equal("Keycard (Blue Keycard) has been picked up", Message.text);
        // 240 frames (4.8 s) on, the message is still opaque; 110 more (2.2 s) and it has nearly
        // faded.
        Run("240");
        Assert.Equal(1f, Message.color.a);
        Run("110");
        Assert.True(Message.color.a < 0.1f);
    }

    [Fact]
    public void TheBlueDoorOpensOnlyWithTheCard()
    {
        Run("1 MouseX=18", "1 P", "110");
        Near(new Vector3(4, 1.5f, 0), range.door.transform.position);
        Assert.Null(Message.text);
        // Turning -36 faces the keycard, P takes it, +36 faces the door again and P unlocks it;
        // the bare 1 lines release P so the next P is a new press.
        Run("1 MouseX=-36", "1 P", "1", "1 MouseX=36", "1 P", "1");
        Assert.Equal("Blue door has been unlocked", Message.text);
        Run("110");
        Near(new Vector3(4, 1.5f, 2.5f), range.door.transform.position);
    }

    [Fact]
    public void TheTargetGoesToItsEndAndBack()
    {
        Run("1000");
        Near(new Vector3(6, 1.5f, 20), range.target.transform.position);
        Run("1000");
        Near(new Vector3(0, 1.5f, 20), range.target.transform.position);
    }

    [Fact]
    public void GravitySetsTheScenesGravityAtStart()
    {
        Run("1");
        // The first frame's Start calls replace the -9.81 that Clear set.
        Assert.Equal(-9.8f, Physics.gravity.y);
    }

    [Fact]
    public void EscapeFreesTheLockedCursorAndLocksItAgain()
    {
        Run("1");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Run("5 Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // The bare frame releases Escape, so the next Escape is a new press.
        Run("1", "1 Escape");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }
}
