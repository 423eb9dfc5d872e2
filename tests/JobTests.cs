// One test a job of the game, played through the example's scenes and commands.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    [Fact]
    public void MenuButtonsSwitchPanelsLoadTheFirstLevelAndQuit()
    {
        Game.Start(0);
        // Line returns null when show printed nothing about an object, so each Null assertion here
        // means that panel is not shown.
        var shown = Game.Run("click Menu Settings", "show");
        Assert.NotNull(shown.Line("Settings"));
        Assert.Null(shown.Line("Main"));
        shown = Game.Run("click Menu Back", "click Menu Credits", "show");
        Assert.NotNull(shown.Line("Credits"));
        Assert.Null(shown.Line("Main"));
        Assert.Null(shown.Line("Settings"));
        shown = Game.Run("click Menu CreditsBack", "show");
        Assert.NotNull(shown.Line("Main"));
        Assert.Null(shown.Line("Credits"));
        Game.Run("click Menu ExitGame");
        Assert.True(Application.hasQuit);
        // ExitGame has set Application.hasQuit, so the menu is started fresh before a level is
        // loaded from it.
        Game.Start(0);
        // StartsWith on the whole output works only because the click prints nothing and the scene
        // line is the first thing show prints.
        Assert.StartsWith("scene 1", Game.Run("click Menu LoadFirstLevel", "show"));
    }

    [Fact]
    public void GameManagerPlaysMusicAndOutlivesSceneLoads()
    {
        Game.Start(0);
        Assert.EndsWith("playing StartMusic", Game.Run("click Menu LoadFirstLevel", "show").Line("GameManager"));
        // Each click replaces the track that the GameManager line reports, and PlayStart brings
        // StartMusic back after PostMusic.
        Assert.EndsWith("playing PostMusic", Game.Run("click GameManager PlayApo", "show").Line("GameManager"));
        Assert.EndsWith("playing StartMusic", Game.Run("click GameManager PlayStart", "show").Line("GameManager"));
        Game.Start(2);
        // Space dismisses the tutorial that a fresh start shows in scene 2, and the frame after
        // Escape lets its effect take hold before show counts the lines.
        var shown = Game.Run("press Space", "press Escape", "wait 1", "show");
        // Exactly one GameManager line means the object was kept and not duplicated.
        Assert.Single(shown.Split('\n'), line => line.StartsWith("GameManager "));
        Assert.EndsWith("playing StartMusic", shown.Line("GameManager"));
    }

    [Fact]
    public void PlayerWalksAtItsSpeedFacingItsWay()
    {
        Game.Ready(1);
        // Ten held frames move the player one unit right, and the extra frame without input sets
        // the trigger back to Idle.
        Assert.Equal("Player at (1, 0) rot 0 scale 1 trigger Idle", Game.Run("hold RightArrow 10", "wait 1", "show").Line("Player"));
        // Facing left shows as scale -1, and with no frame after the hold the trigger is still
        // Walk.
        Assert.Equal("Player at (0.1, 0) rot 0 scale -1 trigger Walk", Game.Run("hold LeftArrow 10", "show").Line("Player"));
        Assert.Equal("Player at (0.71, 0.71) rot 0 scale 1 trigger Idle", Game.Run("wait 1", "hold RightArrow UpArrow 10", "wait 1", "show").Line("Player"));
    }

    [Fact]
    public void PlayerWalksInByItselfAndOutThroughTheExit()
    {
        Game.Start(1);
        // The player is still left of the (0, 0) that Ready(1) reaches, so the walk-in is not over
        // after 40 frames.
        Assert.StartsWith("Player at (-2.2, 0)", Game.Run("hold LeftArrow 40", "show").Line("Player"));
        // The 44-frame wait finishes the walk-in, and the held Right then carries the player to
        // the exit side.
        var shown = Game.Run("wait 44", "hold RightArrow 55", "show");
        Assert.StartsWith("Player at (5.3, 0)", shown.Line("Player"));
        // The level still reads scene 1 with the player at the exit, and the next scene loads only
        // within the following 50 frames.
        Assert.StartsWith("scene 1", shown);
        Assert.StartsWith("scene 2", Game.Run("wait 50", "show"));
    }

    [Fact]
    public void PlayerInAFireballsPathIsLockedAndTheLevelReloads()
    {
        Game.Ready(2);
        // Ten frames of Right move a free player one unit, so staying at (-6, 0) shows the lock.
        Assert.StartsWith("Player at (-6, 0)", Game.Run("hold LeftArrow 60", "wait 20", "hold RightArrow 10", "show").Line("Player"));
        // After the reload the player is back near x -3, and only that prefix is asserted.
        Assert.StartsWith("Player at (-3.", Game.Run("wait 50", "show").Line("Player"));
    }

    [Fact]
    public void ClockTurnsFlipsCoolsDownAndKeepsAboveZero()
    {
        Game.Ready(2);
        var shown = Game.Run("press Space", "show");
        Assert.EndsWith("sprite BackwardFace", shown.Line("Face"));
        // The rotation is asserted exactly, so any change to how the clock turns breaks this line.
        Assert.Equal("Clock at (0, 0) rot -20.16 scale 1 playing TimeFlip", shown.Line("Clock"));
        // A second press ten frames after the flip is refused: the face stays backward and the
        // clock plays Cooldown.
        shown = Game.Run("wait 10", "press Space", "show");
        Assert.EndsWith("sprite BackwardFace", shown.Line("Face"));
        Assert.EndsWith("playing Cooldown", shown.Line("Clock"));
        // With no accepted press, the face returns to ForwardFace within 100 frames, because the
        // clock does not run below zero.
        Assert.EndsWith("sprite ForwardFace", Game.Run("wait 100", "show").Line("Face"));
        var clock = GameObject.Find("Clock").GetComponent<ClockScript>();
        Assert.True(clock.IsTimeForward());
        // The cooldown has passed by now, so this press flips time backward again.
        Game.Run("wait 60", "press Space", "wait 1");
        Assert.False(clock.IsTimeForward());
        Game.Run("click Clock ResetTime");
        Assert.True(clock.IsTimeForward());
        // ResetTime restarts the count forward, and the time is compared to 0.02 to three decimal
        // places.
        Assert.Equal(0.02f, clock.GetTimeSinceStart(), 3);
    }

    [Fact]
    public void MenuClockFlipsWithNoFloor()
    {
        Game.Start(0);
        Assert.Equal("MenuClock at (0, 0) rot -9 scale 1", Game.Run("wait 9", "show").Line("MenuClock"));
        Assert.Equal("MenuClock at (0, 0) rot 10.8 scale 1", Game.Run("press Space", "wait 1", "show").Line("MenuClock"));
        var clock = GameObject.Find("MenuClock").GetComponent<ClockScript2>();
        Game.Run("wait 50");
        // Unlike the level clock, this one stays backward after 50 frames and its time goes below
        // zero.
        Assert.False(clock.IsTimeForward());
        Assert.True(clock.GetTimeSinceStart() < 0);
    }

    [Fact]
    public void FireKillsOnAFlipInsideAndIceWhileTimeRunsForward()
    {
        Game.Ready(2);
        // Standing in the fire with no flip leaves the player alive and Idle.
        Assert.EndsWith("trigger Idle", Game.Run("hold UpArrow 30", "wait 1", "show").Line("Player"));
        // A flip while the player is inside the fire kills at once.
        Assert.EndsWith("trigger Kill", Game.Run("press Space", "show").Line("Player"));
        Game.Ready(2);
        // Leaving the fire before the flip keeps the player able to walk.
        Assert.EndsWith("trigger Walk", Game.Run("hold UpArrow 30", "hold DownArrow 30", "press Space", "hold RightArrow 10", "show").Line("Player"));
        Game.Ready(2);
        // Ice kills with time running forward and no flip at all, here at (3, 2.1).
        Assert.Equal("Player at (3, 2.1) rot 0 scale 1 trigger Kill", Game.Run("hold RightArrow 30", "hold UpArrow 30", "show").Line("Player"));
    }

    [Fact]
    public void TurretFiresEverySecondDownToTheWall()
    {
        Game.Ready(2);
        var shown = Game.Run("wait 50", "show");
        Assert.Equal("Fireball(Clone) at (-6, -4.4) rot 90 scale 1", shown.Line("Fireball(Clone)"));
        // Each 50-frame show holds one fireball at the same place, so the earlier fireball is gone
        // before the next one is fired.
        Assert.Single(shown.Split('\n'), l => l.StartsWith("Fireball(Clone)"));
        shown = Game.Run("wait 50", "show");
        Assert.Equal("Fireball(Clone) at (-6, -4.4) rot 90 scale 1", shown.Line("Fireball(Clone)"));
        Assert.Single(shown.Split('\n'), l => l.StartsWith("Fireball(Clone)"));
    }

    [Fact]
    public void MapsFollowTheClock()
    {
        Game.Ready(2);
        var shown = Game.Run("press Space", "show");
        Assert.NotNull(shown.Line("BackwardMap"));
        Assert.Null(shown.Line("ForwardMap"));
        shown = Game.Run("wait 100", "show");
        // The 100-frame wait lets the clock run forward again, as in the clock test, and that
        // swaps the maps back.
        Assert.NotNull(shown.Line("ForwardMap"));
        Assert.Null(shown.Line("BackwardMap"));
    }

    [Fact]
    public void WindReversesOnEachFlip()
    {
        Game.Ready(2);
        var shown = Game.Run("press Space", "show");
        Assert.EndsWith("force -5", shown.Line("Wind"));
        Assert.NotNull(shown.Line("BackwardParticles"));
        Assert.Null(shown.Line("ForwardParticles"));
        // The 60-frame wait outlasts the cooldown that refused a press ten frames after a flip, so
        // this press flips time back.
        Assert.EndsWith("force 5", Game.Run("wait 60", "press Space", "show").Line("Wind"));
    }

    [Fact]
    public void WaterBlocksWalkingAgainstItsCurrentUntilThePlayerLeaves()
    {
        Game.Ready(2);
        // Down, Right and Down walk the player into the water, and the held Left then leaves them
        // at (2.5, -5.5), against the current.
        var shown = Game.Run("hold DownArrow 45", "hold RightArrow 25", "hold DownArrow 10", "wait 1", "hold LeftArrow 10", "show");
        Assert.StartsWith("Player at (2.5, -5.5)", shown.Line("Player"));
        Assert.EndsWith("playing Water", shown.Line("Water"));
        shown = Game.Run("hold UpArrow 10", "wait 1", "hold LeftArrow 10", "wait 1", "show");
        // Out of the water, ten frames of Left move a full unit, from x 2.5 to 1.5, and the
        // water's line no longer says it is playing.
        Assert.StartsWith("Player at (1.5, -4.5)", shown.Line("Player"));
        Assert.EndsWith("scale 1", shown.Line("Water"));
    }

    [Fact]
    public void PlatformMovesToPos2AndStops()
    {
        Game.Ready(2);
        Assert.Equal("Box at (8, -3) rot 0 scale 1", Game.Run("wait 300", "show").Line("Box"));
        // The same position 100 frames later shows the box has stopped rather than turned back.
        Assert.Equal("Box at (8, -3) rot 0 scale 1", Game.Run("wait 100", "show").Line("Box"));
    }

    [Fact]
    public void WatchPickupPausesForCutsceneOneThenShowsTheWatch()
    {
        Game.Ready(1);
        var shown = Game.Run("hold RightArrow 30", "press F", "show");
        // The scene line comes first, so this prefix also checks that the pickup paused time.
        Assert.StartsWith("scene 1 timeScale 0", shown);
        Assert.Null(shown.Line("WatchItem"));
        Assert.NotNull(shown.Line("CutsceneOne"));
        Assert.Null(shown.Line("CanvasWatch"));
        shown = Game.Run("press Space", "show");
        Assert.StartsWith("scene 1 timeScale 1", shown);
        Assert.Null(shown.Line("CutsceneOne"));
        // Dismissing the cutscene resumes time and shows the clock.
        Assert.NotNull(shown.Line("Clock"));
    }

    [Fact]
    public void TutorialShowsOnTheFirstLoadOnly()
    {
        Game.Start(2);
        var shown = Game.Run("wait 1", "show");
        Assert.StartsWith("scene 2 timeScale 0", shown);
        Assert.NotNull(shown.Line("TutorialScreen"));
        Assert.Null(shown.Line("CanvasWatch"));
        shown = Game.Run("press Space", "show");
        Assert.StartsWith("scene 2 timeScale 1", shown);
        Assert.NotNull(shown.Line("Clock"));
        // Loading the scene directly keeps GameManagerScript's statics, which only Game.Start
        // resets.
        SceneManager.LoadScene(2);
        shown = Game.Run("wait 2", "show");
        Assert.StartsWith("scene 2 timeScale 1", shown);
        Assert.Null(shown.Line("TutorialScreen"));
    }

    [Fact]
    public void FirstFridgeBudges()
    {
        Game.Ready(1);
        var shown = Game.Run("hold UpArrow 30", "press F", "show");
        Assert.Contains("FRIDGE 1 interaction triggered.", shown);
        Assert.EndsWith("playing Budge", shown.Line("Fridge"));
        // The fridge's message is printed before show, so the scene line is found with Line rather
        // than as a prefix of the whole output.
        Assert.StartsWith("scene 1 timeScale 1", shown.Line("scene"));
    }

    [Fact]
    public void SecondFridgeOpensExplodesAndLeadsOn()
    {
        Game.Ready(2);
        Assert.EndsWith("playing DoorOpen", Game.Run("hold RightArrow 60", "hold UpArrow 30", "press F", "show").Line("SecondFridge"));
        var shown = Game.Run("wait 30", "show");
        // The cutscene after the explosion pauses time and hides the watch canvas.
        Assert.StartsWith("scene 2 timeScale 0", shown);
        Assert.EndsWith("playing Explosion", shown.Line("SecondFridge"));
        Assert.NotNull(shown.Line("SecondFridgeCutscene"));
        Assert.Null(shown.Line("CanvasWatch"));
        shown = Game.Run("press Space", "show");
        Assert.StartsWith("scene 3 timeScale 1", shown);
        Assert.EndsWith("playing PostMusic", shown.Line("GameManager"));
    }

    [Fact]
    public void ThirdFridgeDiscardsTheWatchAndLeadsBackToTheWatchLevel()
    {
        Game.Ready(3);
        // PostMusic is set first, so the StartMusic check after the cutscene shows that the way
        // back switched the music.
        Game.Run("click GameManager PlayApo");
        Assert.EndsWith("playing DoorOpen", Game.Run("hold RightArrow 30", "press F", "show").Line("ThirdFridge"));
        var shown = Game.Run("wait 30", "show");
        Assert.StartsWith("scene 3 timeScale 0", shown);
        Assert.EndsWith("playing Explosion", shown.Line("ThirdFridge"));
        Assert.NotNull(shown.Line("ThirdFridgeCutscene"));
        shown = Game.Run("press Space", "show");
        Assert.StartsWith("scene 1 timeScale 1", shown);
        Assert.EndsWith("playing StartMusic", shown.Line("GameManager"));
        // discardWatch is a GameManagerScript static, so Game.Start resets it and scene loads keep
        // it.
        Assert.True(GameManagerScript.discardWatch);
    }

    [Fact]
    public void HornHonksOnH()
    {
        Game.Ready(1);
        // H is checked right after Ready, with the player at (0, 0).
        Assert.EndsWith("playing Honk", Game.Run("press H", "show").Line("Horn"));
    }
}
