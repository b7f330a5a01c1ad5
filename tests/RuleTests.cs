/*
 * Checks single rules of the bird's movement and of Level1's objects. Each test lands or loads,
 * holds keys for set frame counts through Game.Step, and asserts on PlayerControl fields, animator
 * bools or found objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void KeysAreIgnoredUntilTheFirstLanding()
    {
        PlayerControl pc = Game.Load(0);
        Game.Step(10, 1, true);
        Assert.Equal(0, pc.speedX);
        Assert.Equal(1, pc.jumpTimes);
        Game.Step(30, 1);
        Assert.True(pc.speedX > 0);
    }

    [Fact]
    public void WithNoKeyTheBirdSlowsByTheAirValueInTheAir()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(20, -1);
        Game.Step(2, -1, true);
        Game.Step(2);
        // One of the two keyless frames still acts on the held left, so only one noneAirAccX step
        // applies: -5 + 0.25.
        Assert.Equal(-4.75f, pc.speedX);
    }

    [Fact]
    public void AWallAtTheSideStopsSpeedIntoItOnly()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(80, -1);
        Assert.Equal(0, pc.speedX);
        // -4.5 is the left wall's inner face at -5 plus half the bird's width.
        Assert.Equal(-4.5f, pc.transform.position.x, 3);
        Game.Step(2, 1);
        // Only one of the two frames sees the right key, adding a single poseAccX step of 0.5.
        Assert.Equal(0.5f, pc.speedX);
    }

    [Fact]
    public void ACeilingEndsAJump()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(15, -1);
        Game.Step(8, -1, true);
        Assert.False(pc.isJumping);
        // The ledge's underside is at y 2, so the bird's centre is stopped at 1.5.
        Assert.True(pc.transform.position.y < 1.6f);
    }

    [Fact]
    public void JumpsClampAtThreeAndAFeatherStaysWhileThreeAreHeld()
    {
        PlayerControl pc = Game.Land(0);
        pc.jumpTimes = 3;
        Game.Step(45, 1);
        Game.Step(20);
        Assert.True(Game.Anim("Feather").GetBool("IsExist"));
        // A jump from the feather spends one, and the feather then tops them up past three.
        Game.Step(4, 0, true);
        Assert.False(Game.Anim("Feather").GetBool("IsExist"));
        Assert.Equal(3, pc.jumpTimes);
    }

    [Fact]
    public void ALockedDoorDoesNothingOnEntry()
    {
        Game.Land(0);
        Game.Step(78, 1);
        Game.Step(10, 1, true);
        Game.Step(45, 1);
        Game.Step(10, 1, true);
        Game.Step(100, 1);
        Assert.NotNull(GameObject.Find("Key"));
        Assert.True(GameObject.Find("Door").GetComponent<NextDoor>().isLocked);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }
}
