/*
 * Drives the game through Example's own Build and Play, so each test replays the input lines a
 * player would type and then checks objects looked up by name. xUnit makes a new instance per
 * test, and its constructor captures console output and rebuilds the scene, so every test starts
 * from the state Build leaves, with Time.time at 0.02. Script exceptions logged by PlayerLoop and
 * Debug.Log messages land in that writer, which lets a test assert on them.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the scene is shared, so these tests run one at a time.
public class GameTests
{
    readonly StringWriter log = new();

    public GameTests()
    {
        Console.SetOut(log);
        Example.Build();
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Example.Play(line);
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{expected} is not {actual}");

    [Fact]
    public void CameraLookTurnsThePlayerAndClampsThePitch()
    {
        // Reset leaves the cursor shown and unlocked, so both were changed during Build's single
        // frame.
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // The empty line plays a frame with no input, so the angles checked are those left after
        // the look frame and one idle frame.
        Play("Mouse X=10, Mouse Y=-20", "");
        var pivot = Find("CameraPivot").transform;
        Near(Quaternion.Euler(0, 35, 0) * Vector3.forward, Find("Player").transform.forward);
        Near(Quaternion.Euler(60, 35, 0) * Vector3.forward, pivot.forward);
        Play("Mouse Y=30");
        Near(Quaternion.Euler(-35, 35, 0) * Vector3.forward, pivot.forward);
        var camera = Find("Main Camera").transform;
        var toPivot = pivot.position - camera.position;
        // The camera must face the pivot: the vector to it equals forward times the distance.
        Near(camera.forward * toPivot.magnitude, toPivot);
    }

    [Fact]
    public void WalkingMovesInThePlayersFrame()
    {
        Play("Mouse X=10", "Vertical=1, HorizontalStrafe=-1");
        // One frame of Vertical=1 and HorizontalStrafe=-1 moves 0.2 along each local axis, turned
        // by the player's 35 degree yaw.
        Near(Quaternion.Euler(0, 35, 0) * new Vector3(-0.2f, 0, 0.2f), Find("Player").transform.position);
    }

    [Fact]
    public void JumpOnlyWhenGrounded()
    {
        var body = Find("Player").GetComponent<Rigidbody>();
        Play("Jump", "Jump");
        // Precision 0 compares whole numbers; the second Jump must add nothing, or the velocity
        // would exceed one jump's worth.
        Assert.Equal(9e6, body.velocity.y, 0);
    }

    [Fact]
    public void PickUpHoldsOneItemThatFollowsThePlayer()
    {
        Play("collide Player Tree", "collide Player Staff", "collide Player Sword", "Vertical=1");
        var staff = Find("Staff");
        Assert.Equal("Player", staff.transform.parent.gameObject.name);
        Assert.True(staff.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, staff.GetComponent<Rigidbody>().mass);
        // The z of 0.2 is the single Vertical=1 frame's step, as in the walking test, so the held
        // Staff moved with the player.
        Near(new Vector3(1, 0.7f, 0.2f), staff.transform.position);
        Assert.Equal(Quaternion.identity, staff.transform.rotation);
        Assert.Null(Find("Sword").transform.parent);
    }

    [Fact]
    public void DropFreesTheHeldItem()
    {
        Play("Drop", "Fire1");
        // With nothing held, Drop and Fire1 must log nothing, which also means no script threw.
        Assert.Equal("", log.ToString());
        Play("collide Player Logs", "Drop", "collide Player Sword");
        var logs = Find("Logs").GetComponent<Rigidbody>();
        Assert.Null(logs.transform.parent);
        Assert.False(logs.isKinematic);
        Assert.Equal(1, logs.mass);
        Assert.Equal("Player", Find("Sword").transform.parent.gameObject.name);
        Assert.Equal(Quaternion.identity, logs.transform.rotation);
        Assert.Equal(Quaternion.identity, Find("Sword").transform.rotation);
    }

    [Fact]
    public void Fire1ShootsShootablesAndThrowsTheRest()
    {
        Play("collide Player Staff", "Fire1");
        Assert.True((Find("Projectile(Clone)").transform.position - Find("Tip").transform.position).magnitude < 0.1f);
        Play("wait 5");
        Assert.Null(Find("Projectile(Clone)"));

        Example.Build();
        Play("collide Player Knife", "Fire1");
        Assert.NotNull(Find("Knife(Clone)"));
        Assert.NotNull(Find("Knife").transform.parent);

        Example.Build();
        Play("Mouse X=10", "collide Player Sword", "Fire1");
        Assert.Null(Find("Sword").transform.parent);
        Near(Quaternion.Euler(0, 35, 0) * new Vector3(0, 5, 20), Find("Sword").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ProjectileFliesAlongTheCameraUntilItHitsSomething()
    {
        Play("collide Player Staff", "Fire1");
        var shot = Find("Projectile(Clone)").transform;
        var from = shot.position;
        Play("");
        Near(from + Find("Main Camera").transform.forward * 0.5f, shot.position);
        // Hitting the Staff's own Tip leaves the shot alive; hitting the Sword removes the shot
        // but not the Sword.
        Play("trigger Projectile(Clone) Tip");
        Assert.NotNull(Find("Projectile(Clone)"));
        Play("trigger Projectile(Clone) Sword");
        Assert.Null(Find("Projectile(Clone)"));
        Assert.NotNull(Find("Sword"));
    }

    [Fact]
    public void OnlyAProjectileCloneFellsTheTree()
    {
        // This trigger names the original Projectile below the scene, not the clone, so the Tree
        // must stay.
        Play("collide Player Staff", "Fire1", "trigger Projectile Tree");
        Assert.NotNull(Find("Tree"));
        Play("trigger Projectile(Clone) Tree");
        Assert.Null(Find("Tree"));
        Near(new Vector3(0, 0, 10), Find("Logs(Clone)").transform.position);
    }

    [Fact]
    public void BurningLogsLeaveAFireFor75Seconds()
    {
        var at = Find("Logs").transform.position;
        Play("collide Player Staff", "Fire1", "trigger Projectile(Clone) Logs");
        Assert.Contains("Ignited", log.ToString());
        Assert.Null(Find("Logs"));
        Near(at, Find("Fire(Clone)").transform.position);
        // 74.9 s is 3745 frames and 0.1 s five more; the original Fire stays throughout.
        Play("wait 74.9");
        Assert.NotNull(Find("Fire(Clone)"));
        Play("wait 0.1");
        Assert.Null(Find("Fire(Clone)"));
        Assert.NotNull(Find("Fire"));
    }

    [Fact]
    public void HealthShowsOnTextAndDeathQuitsAfterFiveSeconds()
    {
        var text = Find("HealthText").GetComponent<Text>();
        Assert.Equal("Health: 200", text.text);
        // 200 - 50 + 20 = 170, so the next 170 of damage brings health to 0.
        Play("damage 50", "heal 20");
        Assert.Equal("Health: 170", text.text);
        Play("damage 170");
        Assert.Null(Find("Player"));
        Assert.True(Find("GameOver").GetComponent<Text>().enabled);
        // 4.9 s is 245 frames and too soon; five more frames reach the 5 s.
        Play("wait 4.9");
        Assert.False(Application.hasQuit);
        Play("wait 0.1");
        Assert.True(Application.hasQuit);
    }
}
