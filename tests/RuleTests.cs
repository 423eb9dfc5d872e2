// The rules and branches the jobs rest on, related cases together.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ClockExplodesAtItsTimeThenSpaceRestartsAndEscapeQuits()
    {
        Game.Ready(2);
        // Within 1420 frames after Ready the clock explodes and the explosion screen shows.
        var shown = Game.Run("wait 1420", "show");
        Assert.NotNull(shown.Line("ExplosionScreen"));
        Assert.EndsWith("playing Explosion", shown.Line("Clock"));
        shown = Game.Run("press Space", "wait 1", "show");
        // Space restarts the level, and one frame later the player is back left of (0, 0), at x
        // -4.15.
        Assert.StartsWith("Player at (-4.15, 0)", shown.Line("Player"));
        Assert.Null(shown.Line("ExplosionScreen"));
        // 1600 frames outlast the 1420 that led to the explosion, so Escape is pressed on the
        // explosion screen, and there it quits.
        Game.Run("wait 1600", "press Escape");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void ClockWithoutAudioSourceStillFlipsAndExplodes()
    {
        Game.Ready(2);
        // The private audio field is cleared by reflection, so the flip and the explosion run with
        // no audio source.
        typeof(ClockScript).GetField("source", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GameObject.Find("Clock").GetComponent<ClockScript>(), null);
        Assert.EndsWith("sprite BackwardFace", Game.Run("press Space", "show").Line("Face"));
        Assert.NotNull(Game.Run("wait 1600", "show").Line("ExplosionScreen"));
    }

    [Fact]
    public void FireballsRetraceWhenTimeRunsBackAndSpawnAtTheFarWall()
    {
        Game.Ready(2);
        var fireballs = Game.Run("press Space", "wait 40", "show").Split('\n').Where(l => l.StartsWith("Fireball(Clone)"));
        // Sequence equality also fixes the order in which the two fireball lines are printed.
        Assert.Equal(["Fireball(Clone) at (-6, 3.4) rot 90 scale 1", "Fireball(Clone) at (-6, -6.1) rot 90 scale 1"], fireballs);
    }

    [Fact]
    public void IdleTurretNeverFires()
    {
        // Start rather than Ready sets the direction while the tutorial still holds time at zero,
        // before the turret can fire.
        Game.Start(2);
        var turret = GameObject.Find("Turret").GetComponent<Shooter_script>();
        typeof(Shooter_script).GetField("Direction", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(turret, FireballDirection.IDLE);
        // The first Space dismisses the tutorial and the second flips time, so neither direction
        // of time produces a fireball.
        Assert.Null(Game.Run("press Space", "wait 150", "press Space", "wait 100", "show").Line("Fireball(Clone)"));
    }

    [Fact]
    public void ReversedWaterTilesBlockTheOtherWay()
    {
        Game.Ready(2);
        // In this water further right, holding Right is what gets blocked, so the player stays at
        // x 10.5.
        Assert.StartsWith("Player at (10.5, -5.5)", Game.Run("hold DownArrow 45", "hold RightArrow 105", "hold DownArrow 10", "wait 1", "hold RightArrow 10", "show").Line("Player"));
        // Forty frames of Right on dry ground move four units, from 10.5 to 14.5, and back in the
        // water Up is blocked.
        Assert.StartsWith("Player at (14.5, -5.5)", Game.Run("hold UpArrow 10", "wait 1", "hold RightArrow 40", "hold DownArrow 10", "wait 1", "hold UpArrow 10", "show").Line("Player"));
    }

    [Fact]
    public void PlatformReturnsOnlyOnceRewoundPastItsArrivalAndReversesOnAFlipMidMove()
    {
        Game.Ready(2);
        // Flipped right away, the box stays at its start, (3, -3).
        Assert.Equal("Box at (3, -3) rot 0 scale 1", Game.Run("press Space", "wait 80", "show").Line("Box"));
        Game.Ready(2);
        Assert.Equal("Box at (8, -3) rot 0 scale 1", Game.Run("wait 400", "press Space", "wait 100", "show").Line("Box"));
        // A 100-frame rewind leaves the box at (8, -3), and 60 more frames rewind past its
        // arrival, so it moves back toward 7.
        Assert.StartsWith("Box at (7.", Game.Run("wait 60", "show").Line("Box"));
        Game.Ready(2);
        Assert.Equal("Box at (4.27, -3) rot 0 scale 1", Game.Run("wait 120", "show").Line("Box"));
        // Flipped mid-move at x 4.27, the box goes back to 3.58 in 30 frames.
        Assert.Equal("Box at (3.58, -3) rot 0 scale 1", Game.Run("press Space", "wait 30", "show").Line("Box"));
    }

    [Fact]
    public void WatchPickupShowsCutsceneTwoOnceTheWatchWasDiscardedAndEscapeGoesToTheMenu()
    {
        Game.Ready(3);
        // This runs the third fridge and its cutscene, then waits out the walk-in of scene 1,
        // leaving discardWatch set.
        Game.Run("hold RightArrow 30", "press F", "wait 30", "press Space", "wait 85");
        var shown = Game.Run("hold RightArrow 30", "press F", "show");
        Assert.NotNull(shown.Line("CutsceneTwo"));
        Assert.Null(shown.Line("CutsceneOne"));
        // Escape here loads scene 0, the menu, with time running.
        Assert.StartsWith("scene 0 timeScale 1", Game.Run("press Escape", "show"));
    }
}
