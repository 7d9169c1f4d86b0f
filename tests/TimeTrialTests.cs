/*
 * Runs scripted commands through Game.Run and checks the logged text for endless time trial and
 * for a level without a limit. Splitting the output on "\n> " puts what the i-th command printed
 * at index i.
 */
using System.Text.RegularExpressions;
using Xunit;

// Time trial on the endless group, and game over when a level's time runs out.
public class TimeTrialTests
{
    /// <summary>
    /// After the hint, the two-second wait shows the ball roll, and Later starts the next level.
    /// </summary>
    static readonly string[] WinByHint = { "click Hint", "wait 2", "click Later" };

    [Fact]
    public void TimeTrialGoesOnAfterAWinSavesNothingAndEndsWhenTimeRunsOut()
    {
        var prefs = Game.Prefs();
        var output = Game.Run(prefs, new[] { "click TimeTrial" }.Then(WinByHint).Then("wait 21", "click GameOverReplay"));
        var steps = output.Split("\n> ");
        Assert.Contains("log: Sound: GameStart", steps[1]);
        Assert.Contains("ball rolls:", steps[3]);
        Assert.DoesNotContain("WinPopup", steps[3]);
        Assert.Contains("log: Sound: GameStart", steps[4]);
        Assert.Contains("GameOverPopup", steps[5]);
        Assert.Contains("log: Ads: interstitial requested", steps[5]);
        Assert.Contains("log: Sound: GameStart", steps[6]);
        Assert.DoesNotContain("GameOverPopup", steps[6]);
        // The replayed board must match the board printed when that level first started. TrimEnd
        // drops the newline that the final step keeps.
        Assert.Equal(steps[4].Substring(steps[4].IndexOf("Board")), steps[6].Substring(steps[6].IndexOf("Board")).TrimEnd('\n'));
        Assert.Null(Game.Saved(prefs, "PlayerData"));
    }

    [Fact]
    public void TheClockStartsWhenTheBoardIsSetUpNotBehindTheRateUsPrompt()
    {
        // The 25 seconds behind the prompt must not count: after Later, 18 seconds pass without
        // game over, and 3 more end the level.
        var steps = Game.Run(Game.Prefs(), "click TimeTrial", "click Hint", "wait 2", "wait 25", "click Later", "wait 18", "wait 3").Split("\n> ");
        Assert.DoesNotContain("GameOverPopup", steps[4]);
        Assert.Contains("log: Sound: GameStart", steps[5]);
        Assert.DoesNotContain("GameOverPopup", steps[6]);
        Assert.Contains("GameOverPopup", steps[7]);
    }

    [Fact]
    public void AfterTheLastEndlessLevelANewShuffleGoesOn()
    {
        // Four hints give four wins. The fifth GameStart is the level that follows them, with no
        // hints left.
        var output = Game.Run(Game.Prefs("nHints\t4"), new[] { "click TimeTrial" }.Then(WinByHint).Then(WinByHint).Then(WinByHint).Then(WinByHint));
        Assert.Equal(5, Regex.Matches(output, "log: Sound: GameStart").Count);
        Assert.Equal(4, Regex.Matches(output, "ball rolls:").Count);
        Assert.Contains("Hints: 0", Game.Last(output));
    }

    [Fact]
    public void LevelsWithoutALimitNeverRunOut()
    {
        var output = Game.Run(Game.Prefs(), "click Easy", "click 01", "wait 60");
        Assert.DoesNotContain("GameOverPopup", output);
    }
}
