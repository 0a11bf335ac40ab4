/*
 * Each test drives the example through Play, with assertions on printed screen text or on fields
 * of components found by object name. RunMatch types the shared Match lines into a fresh
 * CustomiseMenu, and Run with a null scene carries on the same game, so state persists across
 * calls within a test. A pad value stays set until a later line changes it, so a count like "10"
 * runs ten frames with the same held controls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void PadsJoinInTurnAndTheirSticksReadThroughTheDeadZone()
    {
        Play.RunMatch();
        // Pad 2's left stick at 0.3 is expected to print as 0.00 while its right stick at 1 prints
        // as 1.00, so a deflection of 0.3 falls inside the dead zone.
        string screen = Play.Run(null, "1 2.LeftX=0.3 2.RightY=1 1.Action1=1 1.Command=1");
        Assert.Contains("\"Gamepad 1 left: (0.00, 0.00), right: (0.00, 0.00) / Gamepad 2 left: (0.00, 0.00), right: (0.00, 1.00)\"", screen);
        PlayerInputData pad = Play.Get<PlayerInput>("PlayerInput").controllers[0];
        // Action1, Action2 and Command map to the x, circle and option flags; Action2 was never
        // set, so circle stays false.
        Assert.Equal((true, false, true), (pad.xIsPressed, pad.circleIsPressed, pad.optionIsPressed));
    }

    [Fact]
    public void EachConfirmedSnailAppearsAtItsSpawnPointWithItsShellAndBody()
    {
        // Match[..7] leaves out the final arena line, and LastScreen keeps only the text from the
        // last "== " header. Pad 1 stepped once to shellID 1, which draws as shell2, while pad 2
        // kept shell1; the \d\d in y allows for the snail settling.
        string screen = Play.LastScreen(Play.Run("CustomiseMenu", Play.Match[..7]));
        Assert.Matches(@"Player0/shell \(-6\.00, -3\.\d\d\) shell2\n", screen);
        Assert.Matches(@"Player0/body \(-6\.00, -\d\.\d\d\) body1\n", screen);
        Assert.Matches(@"Player1/shell \(6\.00, -3\.\d\d\) shell1\n", screen);
        Assert.DoesNotContain("Player2", screen);
    }

    [Fact]
    public void LeftStickPushesAndTurnsTheSnailUpJumpsAndGlidesAndLandingRestoresItsSpeed()
    {
        // Player1 spawns at x 6, so after ten frames pushed right it must be past 6.2 and turned,
        // with a negative x scale.
        Play.RunMatch("30", "10 2.LeftX=1");
        PlayerScript snail = Play.Get<PlayerScript>("Player1");
        Assert.True(snail.transform.position.x > 6.2f && snail.transform.localScale.x < 0);
        // One frame with the stick up jumps, and ten more with it still held glide; 100 frames
        // after release it is expected to land with both values back at 3.
        Play.Run(null, "1 2.LeftX=0 2.LeftY=1", "10");
        Assert.True(snail.inAir && snail.transform.position.y > -2);
        Assert.Equal((0.75f, 0.6f), (snail.rb.gravityScale, snail.movementSpeed));
        Play.Run(null, "100 2.LeftY=0");
        Assert.Equal((false, 3f, 3f), (snail.inAir, snail.movementSpeed, snail.rb.gravityScale));
    }

    [Fact]
    public void TouchingSnailsBumpApartAndEachPortalCarriesASnailToTheOther()
    {
        Play.RunMatch("30");
        Transform first = GameObject.Find("Player0").transform, second = GameObject.Find("Player1").transform;
        // Snails 0.9 apart must be pushed to more than 1.1 apart within ten frames.
        second.position = first.position + new Vector3(0.9f, 0, 0);
        Play.Run(null, "10");
        Assert.True(second.position.x - first.position.x > 1.1f);

        // Each snail sits at one portal, and one frame later each must be at the other's exit
        // point.
        first.position = new Vector3(8.2f, -3.2f, 0);
        second.position = new Vector3(8.2f, 4.2f, 0);
        Play.Run(null, "1");
        Assert.Equal("(8.20, 4.00) (8.20, -3.50)", (Vector2)first.position + " " + (Vector2)second.position);
    }

    [Fact]
    public void RightStickTurnsTheTurretAndFiresAlongTheAimAtTheCooldown()
    {
        Play.RunMatch();
        // The trigger, the sound and the smoke are expected in this order within one frame, with
        // the turret at 180 degrees.
        string fired = Play.Run(null, "1 1.RightY=1");
        Assert.Contains("Player0/turret/turretSprite triggers firing\nPlayer0 plays shot\nPlayer0/turret/smoke emits particles\n", fired);
        Transform turret = GameObject.Find("Player0").transform.Find("turret");
        Assert.Equal(180f, turret.rotation.eulerAngles.z);
        GameObject upward = GameObject.Find("Player0bullet");
        Vector3 exit = turret.Find("bulletExitPoint").position;
        Assert.Equal(exit, upward.transform.position);
        // The bullet starts at the exit point and moves 2 units up in two frames, one unit a
        // frame.
        Play.Run(null, "2");
        Assert.Equal(exit + new Vector3(0, 2, 0), upward.transform.position);

        // With the stick still held, no second shot comes in the next 45 frames; aiming down then
        // fires within five.
        Assert.DoesNotContain("plays shot", Play.Run(null, "45"));
        Assert.Contains("plays shot", Play.Run(null, "5 1.RightY=-1"));
        GameObject downward = GameObject.Find("Player0bullet");
        Play.Run(null, "3 1.RightY=0");
        // Three frames later both bullets must be gone.
        Assert.False(upward);
        Assert.False(downward);
    }

    [Fact]
    public void AnotherSnailsBulletCostsTenHealthSplurgesAndKnocksBackWhileOwnBulletsPass()
    {
        Play.RunMatch();
        // One shot right from pad 1, then 15 frames for it to land: the target drops from 50 to 40
        // while the shooter keeps 50.
        string hit = Play.Run(null, "1 1.RightX=1", "15 1.RightX=0");
        Assert.Equal((40f, 50f), (Play.Get<PlayerHealthScript>("Player1").playerHealth, Play.Get<PlayerHealthScript>("Player0").playerHealth));
        Assert.Contains("Player1/blood emits particles", hit);
        Assert.DoesNotContain("Player0/blood", hit);
        Assert.True(GameObject.Find("Player1").transform.position.x > 6.5f);
    }

    [Fact]
    public void CircleKillsASnailAndWithOneLeftGameEndLoads()
    {
        Play.RunMatch();
        GameObject second = GameObject.Find("Player1");
        // Two frames of circle on pad 2 remove Player1; GameEnd loads one frame later.
        string died = Play.Run(null, "2 2.Action2=1");
        Assert.Contains("Player1 plays cloop", died);
        Assert.False(second);
        Assert.True(Play.Get<GameDataScript>("GameData").player1dead);
        Assert.Contains("Scene GameEnd loaded", Play.Run(null, "1 2.Action2=0"));
    }

    [Fact]
    public void PickUpsAppearOnFreePointsAndGiveTheirBulletsForSevenSeconds()
    {
        Play.RunMatch("85");
        PickUpSpawnManager spawner = Play.Get<PickUpSpawnManager>("PickUpSpawner");
        Assert.Equal(0, spawner.activePickUps);
        Play.Run(null, "20");
        // No pick-up exists 85 frames into the match; twenty frames later one is out and five
        // positions are still free.
        Assert.Equal((1, 5), (spawner.activePickUps, spawner.availablePos.Count));
        Play.Run(null, "1500");
        PickUpScript[] pickUps = Engine.ActiveObjects().Select(found => found.GetComponent<PickUpScript>()).Where(found => found != null).ToArray();
        Assert.Equal((3, 3), (spawner.activePickUps, pickUps.Length));

        Vector2 point = pickUps[0].transform.position;
        Assert.Contains(point, spawner.spawnPositions);
        PlayerScript snail = Play.Get<PlayerScript>("Player0");
        // Putting the snail on a pick-up gives it that pick-up's name and frees the point again.
        snail.transform.position = point;
        Play.Run(null, "1");
        Assert.Equal((pickUps[0].pickUpName, 2), (snail.pickUpName, spawner.activePickUps));
        Assert.Contains(point, spawner.availablePos);
        Play.Run(null, "1 1.RightY=1");
        // Twig keeps the plain bullet sprite, and any other pick-up uses its lower-cased name plus
        // "bullet".
        string bullet = pickUps[0].pickUpName == "Twig" ? "bullet" : pickUps[0].pickUpName.ToLower() + "bullet";
        Assert.Equal(bullet, Play.Get<SpriteRenderer>("Player0bullet").sprite.name);

        // A bullet that flies through a pick-up leaves it be
        StringWriter errors = new StringWriter();
        // Execute is called directly because Play.Run would point Console.Error back at
        // TextWriter.Null and hide what this frame writes there.
        Play.Get<Transform>("Player0bullet").position = pickUps[1].transform.position;
        Console.SetError(errors);
        Program.Execute("1");
        Assert.DoesNotContain("Exception", errors.ToString());
        Assert.Equal(2, spawner.activePickUps);
        Play.Run(null, "350 1.RightY=0");
        Assert.Equal("", snail.pickUpName);
    }

    [Fact]
    public void SpawnPointGizmosAreWireSpheresOfHalfAUnit()
    {
        // DrawGizmos prints after the objects, so the last screen ends with one half-unit sphere
        // per spawn point.
        string screen = Play.LastScreen(Play.RunMatch());
        Assert.Contains("Gizmo: wire sphere at (-6.00, -3.50, 0.00), radius 0.5\nGizmo: wire sphere at (6.00, -3.50, 0.00), radius 0.5\n"
            + "Gizmo: wire sphere at (-5.00, 0.00, 0.00), radius 0.5\nGizmo: wire sphere at (0.00, 2.50, 0.00), radius 0.5", screen);
    }
}
