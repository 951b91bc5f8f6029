using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Drives the example's scenes with its typed commands; one test a feature of the game, then the rules.
public class GameTests
{
    /// <summary>
    /// These look up the live scene on each use, so after a reload they find the new objects.
    /// </summary>
    static PlayerController Player => UnityEngine.Object.FindAnyObjectByType<PlayerController>();
    static Vector3 At => Player.transform.position;
    static ObjectGravity Box => UnityEngine.Object.FindAnyObjectByType<ObjectGravity>();
    static GunController Gun => Player.gunController;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static int Bullets => Engine.objects.Count(o => o.GetComponent<ProjectileBehaviour>() != null);
    static float Facing => Engine.objects.First(o => o.name == "Sprite").transform.localScale.x;

    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, was {actual}");

    /// <summary>
    /// Boots afresh so that each case starts from the menu.
    /// </summary>
    static void Play(params string[] commands)
    {
        Game.Boot();
        Run(commands);
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Game.Run(command);
        }
    }

    static string Printed(string command)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        Run(command);
        Console.SetOut(console);
        return printed.ToString();
    }

    [Fact]
    public void MenuButtonLoadsTheLevelAndNothingPastTheLastScene()
    {
        Play("button");
        Assert.Equal(1, Scene);
        SceneManager.LoadScene(2);
        Run("wait 1");
        Assert.Contains("cannot load scene 3", Printed("button"));
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void HorizontalAxisWalksThePlayerAlongTheFloor()
    {
        // At speed 5 each frame of 0.02 s moves 0.1 units: 40 frames to the right reach x 4, then
        // 20 to the left come back to x 2.
        Play("button", "wait 30", "right 40");
        Near(new Vector3(4, 0.5f, 0), At);
        Assert.Equal(PlayerController.PlayerStates.Walking, Player.currentState);
        Run("left 20", "wait 1");
        Assert.Equal(2f, At.x, 0.01f);
        Assert.Equal(PlayerController.PlayerStates.Idle, Player.currentState);
        // The sprite's sign is the opposite of the direction last walked.
        Assert.Equal(0.6f, Facing);
        Run("right 1");
        Assert.Equal(-0.6f, Facing);
    }

    [Fact]
    public void JumpKeyOnTheGroundPushesThePlayerAwayFromTheFloor()
    {
        Play("button", "wait 30");
        Assert.True(Player.OnGround);
        Run("jump", "wait 15");
        Assert.InRange(At.y, 1.5f, 3f);
        Run("wait 60");
        Assert.Equal(0.5f, At.y, 0.01f);
        Assert.True(Player.OnGround);
    }

    [Fact]
    public void LooseBoxFallsAlongItsGravity()
    {
        Play("button", "wait 10");
        Assert.InRange(Box.transform.position.y, 0.6f, 2.9f);
        Run("wait 50");
        // The box starts at y 3 and comes to rest at 0.5, on the floor's top.
        Near(new Vector3(3, 0.5f, 0), Box.transform.position);
    }

    [Fact]
    public void PickupsTurnOrReverseTheGravityOfThePlayerAndEveryBox()
    {
        // 160 frames reach x 16, the Up Pickup.
        Play("button", "right 160");
        Assert.True(Player.gravity.up);
        Assert.Equal(9.81f, Box.gravityForce.y);
        Run("wait 80");
        // y 9.5 is a unit box resting against the ceiling's underside at 10.
        Near(new Vector3(3, 9.5f, 0), Box.transform.position);
        Assert.Equal(9.5f, At.y, 0.01f);

        // 40 frames to the left reach x -4; the jump takes the player up to the Reverse Pickup at
        // y 2.5.
        Play("button", "left 40", "jump", "wait 10");
        Assert.Equal(-1f, CustomGravity.direction);
        Assert.True(Player.gravity.up && !Player.gravity.down);
        Assert.True(Player.gravity.gravityForce.y < 0 && Player.GetComponent<Rigidbody>().velocity.y > 0);
    }

    [Fact]
    public void GunTurnsToTheMouseFiresThereAndCyclesItsBullets()
    {
        Play("button", "wait 60");
        var before = Gun.transform.rotation;
        // With the camera at (0, 0.5), pixel 520 maps to x 0 + (520 - 400) / 40 = 3, which is
        // where the box rests.
        Run("click 520 300");
        Assert.NotEqual(before, Gun.transform.rotation);
        Assert.Equal(1, Bullets);
        Run("wait 1");
        var bullet = Engine.objects.First(o => o.GetComponent<ProjectileBehaviour>() != null);
        Assert.Equal(10f, bullet.GetComponent<Rigidbody>().velocity.magnitude, 0.01f);
        Run("mode");
        Assert.Equal(1, Gun.ActiveIndex);
    }

    [Fact]
    public void GravityBulletSetsTheGravityOfTheBoxItHitsThenExpires()
    {
        // 500 frames are 10 s, after which the bullet is gone.
        Play("button", "wait 60", "click 520 300", "wait 30");
        Assert.Equal(new Vector3(0, 9.81f, 0), Box.gravityForce);
        Run("wait 500");
        Assert.Equal(0, Bullets);
    }

    [Fact]
    public void TurretFiresAtThePlayerInsideItsBoxOnceInSixSeconds()
    {
        // 120 frames reach x 12, inside the turret's box. Together with 200 frames of waiting, 320
        // frames pass against the 300 frames of a six-second cooldown.
        Play("button", "right 120", "wait 200");
        Assert.Equal(1, Bullets);
        Run("wait 40");
        Assert.True(Player.gravity.up);
    }

    [Fact]
    public void ChickenCoinLetsThePlayerSteerInTheAir()
    {
        Play("button", "right 60", "jump", "wait 20");
        Assert.True(Player.HasChickenLegs && !Player.OnGround);
        var x = At.x;
        Run("left 10");
        // 10 frames at 0.1 units a frame move the player 1 unit.
        Assert.Equal(x - 1, At.x, 0.01f);
    }

    [Fact]
    public void LoseColliderReloadsWithGravityResetAndThePortalLoadsTheNextScene()
    {
        Play("button", "left 40", "jump", "wait 60");
        Assert.Equal(1, Scene);
        Assert.Equal(1f, CustomGravity.direction);
        Assert.True(At.x == 0 && Player.gravity.down);
        // 180 frames reach x -18, the End Portal.
        Run("left 180");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void CameraFollowsThePlayerSmoothly()
    {
        Play("button", "wait 30", "right 40");
        var camera = Camera.main.transform.position;
        Assert.InRange(camera.x, 2f, 3.9f);
        Run("wait 100");
        // The camera settles on the player's position plus its offset of -10 on z.
        Near(new Vector3(4, 0.5f, -10), Camera.main.transform.position);
    }

    [Fact]
    public void TurretDetectionBoxIsDrawnAsAGizmo()
    {
        Play("button");
        Assert.Contains("wire cube at (12.00, 1.00, 0.00), size (4.00, 2.00, 1.00)", Printed("gizmos"));
    }

    [Fact]
    public void InTheAirThePlayerNeitherJumpsNorSteersAndKeysTurnWithTheView()
    {
        Play("button", "wait 10", "jump", "wait 40", "jump", "wait 1");
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y < 0);
        Play("button", "jump", "wait 20", "right 10");
        Assert.Equal(0f, At.x);
        Play("button", "right 160", "wait 80");
        var x = At.x;
        // With gravity up, pressing right moves the player toward lower x.
        Run("right 10");
        Assert.Equal(x - 1, At.x, 0.01f);
    }

    [Fact]
    public void OnlyThePlayerTakesPickupsBulletsActOnTheirMaskAndManagerTakesFourNames()
    {
        // Pixel (240, 380) maps to (-4, 2.5), the Reverse Pickup. A bullet reaching it must change
        // nothing.
        Play("button", "wait 60", "click 240 380", "wait 50");
        Assert.True(Player.gravity.down);
        Assert.Equal(1f, CustomGravity.direction);
        var manager = UnityEngine.Object.FindAnyObjectByType<GravityManager>();
        manager.ChangeGravityForObjects("Reverse");
        manager.ChangeGravityForObjects("up");
        Assert.Equal(-9.81f, Box.gravityForce.y);
        manager.ChangeGravityForObjects("Left");
        Assert.Equal(new Vector3(-9.81f, 0, 0), Box.gravityForce);
    }

    [Fact]
    public void GunWaitsOutItsCooldownsAndWrapsItsModes()
    {
        // Nothing fires straight after boot, and of two clicks one frame apart only one fires.
        Play("button", "click 520 300");
        Assert.Equal(0, Bullets);
        Run("wait 60", "click 520 300", "click 520 300");
        Assert.Equal(1, Bullets);
        // Two modes in a row step the index only once; spaced 10 frames apart they go 1, 2, 3 and
        // wrap to 0.
        Run("wait 50", "click 520 300", "mode", "mode");
        Assert.Equal(2, Bullets);
        Assert.Equal(1, Gun.ActiveIndex);
        Run("wait 10", "mode", "wait 10", "mode", "wait 10", "mode", "wait 1");
        Assert.Equal(0, Gun.ActiveIndex);
    }

    [Fact]
    public void TurretHoldsFireBeforeItsCooldownAndAtAPlayerOutsideItsBox()
    {
        // 220 frames in the level is short of the cooldown. At x 9 the player's box ends at 9.5,
        // outside the detection box's edge at 10.
        Play("button", "right 120", "wait 100");
        Assert.Equal(0, Bullets);
        Play("button", "right 90", "wait 230");
        Assert.Equal(0, Bullets);
    }
}
