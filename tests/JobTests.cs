using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test for each job of the game, played with held keys. Input read in Update is used by the next
/// frame's FixedUpdate, so a key acts one frame after it is first held.
/// </summary>
public class JobTests
{
    [Fact]
    public void RunAcceleratesToTheLimitTurnsAndSlowsToAStop()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(20, 1);
        Assert.Equal(5, pc.speedX);
        Assert.True(Game.Anim("Bird").GetBool("IsMoving"));
        Game.Step(2, -1);
        Assert.Equal(4, pc.speedX);
        Assert.Equal(-1, pc.transform.localScale.x);
        Game.Step(2);
        Assert.Equal(2.5f, pc.speedX);
        Game.Step(10);
        Assert.Equal(0, pc.speedX);
        Assert.False(Game.Anim("Bird").GetBool("IsMoving"));
    }

    [Fact]
    public void JumpCostsOneLiftsForJumpFramesFallsCappedAndLands()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(2, 0, true);
        Assert.Equal(0, pc.jumpTimes);
        Assert.Equal(10, Game.Anim("Bird").GetFloat("SpeedY"));
        Assert.True(Game.Anim("Bird").GetBool("IsJumping"));
        Game.Step(14);
        Assert.Equal(3.5f, pc.transform.position.y, 3);
        float fastest = 0;
        for (int i = 0; i < 60; i++)
        {
            Game.Step(1);
            fastest = System.Math.Min(fastest, pc.speedY);
        }
        Assert.Equal(-15, fastest);
        Assert.True(Game.Anim("Bird").GetBool("IsOnGround"));
        Assert.Equal(0.5f, pc.transform.position.y, 3);
        Assert.Equal(0, pc.jumpTimes);

        Game.Step(3, 0, true);
        Assert.True(pc.isOnGround);
        Assert.Equal(0, pc.speedY);
    }

    [Fact]
    public void GlideHoldsTheFallAndSpeedAtTheGlideLimitsUntilJumpIsReleased()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(20, 1);
        float slowest = 0;
        for (int i = 0; i < 40; i++)
        {
            Game.Step(1, 1, true);
            slowest = System.Math.Min(slowest, pc.speedY);
        }
        Assert.True(pc.isGliding);
        Assert.Equal(-2, pc.speedY);
        // From -1.75 one glideAccY step would pass the limit, so it snaps to it.
        Assert.Equal(-2, slowest);
        // Running speed above glideLimitSpeedX has decayed to it.
        Assert.Equal(3, pc.speedX);
        Game.Step(2);
        Assert.False(pc.isGliding);
        Assert.True(pc.speedY < -2);
        Assert.Equal(2.75f, pc.speedX);
    }

    [Fact]
    public void FeatherAddsItsJumpsOnceAndIsGone()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(60, 1);
        Assert.Equal(3, pc.jumpTimes);
        Assert.False(Game.Anim("Feather").GetBool("IsExist"));
    }

    [Fact]
    public void IconsShowJumpsLeftFlipWithTheBirdAndCueARefusedPress()
    {
        PlayerControl pc = Game.Land(0);
        Assert.True(Game.Anim("Icon1").GetBool("IsHave"));
        Assert.False(Game.Anim("Icon2").GetBool("IsHave"));
        Game.Step(2, -1);
        Assert.Equal(-1, GameObject.Find("Icons").transform.localScale.x);

        // The press that spends the last jump shows no cue; the next press does.
        Game.Step(3, 0, true);
        Assert.False(Game.Anim("Icon1").GetBool("IsHave"));
        Assert.False(Game.Anim("No").GetBool("NoTrigger"));
        Game.Step(60);
        Game.Step(3, 0, true);
        Assert.True(Game.Anim("No").GetBool("NoTrigger"));
    }

    [Fact]
    public void SpringJumpsWithNoJumpsLeftOncePerLevelLoad()
    {
        PlayerControl pc = Game.Land(1);
        pc.jumpTimes = 0;
        Game.Step(45, 1);
        float highest = 0;
        for (int i = 0; i < 100; i++)
        {
            Game.Step(1);
            highest = System.Math.Max(highest, pc.transform.position.y);
        }
        Assert.True(highest > 6.5f);
        Assert.Equal(0, pc.jumpTimes);
        Assert.False(Game.Anim("Spring").GetBool("IsExist"));
        // Landed back on the used spring, it does not lift again.
        Assert.True(pc.isOnGround);
        Game.Step(20);
        Assert.Equal(0.5f, pc.transform.position.y, 3);

        Game.Step(1, 0, false, KeyCode.R);
        Assert.True(Game.Anim("Spring").GetBool("IsExist"));

        // A ceiling that ends the spring jump early ends the spring state too: the next jump is plain.
        pc = Game.Land(1);
        Levels.Box("Ceiling", "Wall", 5, 4, 4, 1, false);
        Game.Step(45, 1);
        Game.Step(60);
        Assert.True(pc.isOnGround);
        Game.Step(2, 0, true);
        Assert.Equal(10, pc.speedY);
    }

    [Fact]
    public void KeyOpensTheDoorToLevel2WhoseDoorQuits()
    {
        Game.Land(0);
        Game.Step(78, 1);
        Game.Step(10, 1, true);
        Game.Step(100, 1);
        Assert.Null(GameObject.Find("Key"));
        Assert.False(GameObject.Find("Door").GetComponent<NextDoor>().isLocked);
        Game.Step(80, 1);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Game.Step(300, 1);
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void EscQuits()
    {
        Game.Land(0);
        Game.Step(1, 0, false, KeyCode.Escape);
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void RAndDangerRestartTheLevelAsItStarts()
    {
        PlayerControl pc = Game.Land(0);
        Game.Step(60, 1);
        Assert.Equal(3, pc.jumpTimes);
        Game.Step(1, 0, false, KeyCode.R);
        Assert.Equal(1, Game.Bird.jumpTimes);
        Assert.Equal(3, Game.Bird.transform.position.y);
        Assert.True(Game.Anim("Feather").GetBool("IsExist"));

        // Walking into the spikes restarts the level too.
        pc = Game.Land(0);
        for (int i = 0; i < 200 && Game.Bird == pc; i++)
        {
            Game.Step(1, 1);
        }
        Assert.NotSame(pc, Game.Bird);
        Assert.Equal(1, Game.Bird.jumpTimes);
    }
}
