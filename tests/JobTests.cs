/*
 * Drives the game through Game.Line, the way the console would, and checks what it prints. Each
 * test boots a fresh game in the constructor. Run then captures all console output for a sequence
 * of lines. Sounds and errors written during a frame therefore come before that frame's state
 * line, and the regexes rely on that order. The assertions match the scene name, the time scale
 * and each object's summary.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a freshly booted Start
    /// Menu.
    /// </summary>
    public JobTests() => Game.Start();

    // What the program prints for these lines.
    static string Run(params string[] lines)
    {
        var output = new StringWriter();
        // This captures stub output such as "Sound:" and "Error:" lines alongside the state lines,
        // in the order they were written.
        Console.SetOut(output);
        foreach (var line in lines) Game.Line(line);
        return output.ToString();
    }

    [Fact]
    public void PaddleFollowsTheMouseWithinItsBounds() =>
        Assert.Matches("(?s)Paddle x 8,.*Paddle x 1.24,.*Paddle x 14.64,", Run("button LoadNextScene", "mouse 400", "mouse 10", "mouse 790"));

    [Fact]
    public void BallFollowsThePaddleUntilAClickLaunchesIt() =>
        Assert.Matches(@"(?s)x 12, Ball \(12, 1\) v\(0, 0\).*x 14.64, Ball \(12, 1\) v\(5, 20\)", Run("button LoadNextScene", "mouse 600", "click", "mouse 790"));

    [Fact]
    public void BallBouncesWithANudgeAndASoundOnlyOnceLaunched()
    {
        Assert.DoesNotContain("Sound", Run("button LoadNextScene", "hit Block 3", "click"));
        // The allowed range around (5, 20) leaves room for a random nudge on the bounce.
        Assert.Matches(@"^Sound: Ball Sound [12]\n.* v\((4\.[5-9]|5\.[0-4])\d*, (19\.[5-9]|20\.[0-4])\d*\)", Run("hit Block 3"));
    }

    [Fact]
    public void BlockCracksThenBreaksWithSoundAndAnEffectForItsLifeTimeInGameTime()
    {
        Assert.Contains("Block 1 [Cracked Block]", Run("button LoadNextScene", "hit Block 1"));
        // At speed .5, game time runs at half the real rate. The effect, whose Destroy deadline is
        // counted in game time, is still present after 3.9 real seconds.
        Assert.Matches(@"(?s)^Sound: Break Sound at \(4, 8\)\n.*Collider, Block 2 .*VFX\(Clone\)\n$", Run("hit Block 1", "speed .5", "wait 3.9"));
        Assert.DoesNotContain("VFX", Run("wait .2"));
    }

    [Fact]
    public void MissingHitSpriteLogsAnError()
    {
        Run("button LoadNextScene");
        typeof(Block).GetField("hitSprites", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(UnityEngine.Object.FindObjectOfType<Block>(), new UnityEngine.Sprite[1]);
        Assert.StartsWith("Error: Block sprite for Block 1 is missing from array\n", Run("hit Block 1"));
    }

    [Fact]
    public void LastBreakableBlockLoadsTheNextScene()
    {
        Assert.DoesNotContain("Level 1", Run("button LoadNextScene", "hit Block 3", "hit Block 1", "hit Block 1"));
        Assert.Contains("Level 1,", Run("hit Block 2"));
    }

    [Fact]
    public void ScoreCountsOutsideTheTutorialInTheOneSession()
    {
        Assert.Contains("Level 1, time x2: Game Session score 0,", Run("button LoadNextScene", "hit Block 2", "speed 2", "button LoadNextScene"));
        Assert.Contains("Level 1, time x2: Game Session score 83, Scene Loader, Level, Paddle", Run("hit Block 2", "button SkipTutorial"));
    }

    [Fact]
    public void FallLoadsGameOverAfterTheClipInRealTime()
    {
        Run("button SkipTutorial", "speed 2");
        // After the fall, "wait 1" still shows Level 1 and the extra .6 s reaches Game Over. The
        // 1.5 s clip is timed in real time, so speed 2 does not shorten it.
        Assert.Matches("^Sound: Lose Sound\nLevel 1,.*\nLevel 1,.*\nGame Over,", Run("fall", "wait 1", "wait .6"));
    }

    [Fact]
    public void MenuButtons()
    {
        Run("button SkipTutorial", "hit Block 2");
        Assert.StartsWith("Start Menu, time x1: Scene Loader\nLevel 1, time x1: Scene Loader, Level, Game Session score 0,", Run("button StartOver", "button SkipTutorial"));
        // Line returns false once QuitGame has set Application.quit.
        Assert.False(Game.Line("button QuitGame"));
    }
}
