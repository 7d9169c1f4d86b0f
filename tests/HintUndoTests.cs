/*
 * Plays Easy level 01 and Twists level 02 in the Host; splitting the output on "\n> " puts the
 * text before any command at index 0, so steps[k] is what the k-th command printed.
 */
using Xunit;

// Hint, undo and clear, and the times they refuse.
public class HintUndoTests
{
    static readonly string[] EasyOne = { "click Easy", "click 01" };

    [Fact]
    public void HintSpendsOneResetsTheBoardAndPlaysItsStepsToTheWin()
    {
        var prefs = Game.Prefs("nHints\t1");
        // One hint is spent, the board returns to its start and the hint's first move is shown; a
        // second later the ball rolls and the level is won.
        var output = Game.Run(prefs, EasyOne.Then("move 1 2 Right", "click Hint", "wait 1", "click Later"));
        var steps = output.Split("\n> ");
        Assert.Contains("Hints: 0", steps[4]);
        Assert.Contains("2  └        \n", steps[4]);
        Assert.Contains("hint: move 0/2 Top", steps[4]);
        Assert.Contains("ball rolls: 0/0 0/1 1/1 1/0", steps[5]);
        Assert.Contains("WinPopup", steps[5]);
        Assert.Equal("0", Game.Saved(prefs, "nHints"));
        // A new run on the same folder still shows zero hints, so the spent hint was saved.
        Assert.Contains("Hints: 0", Game.Last(Game.Run(prefs, EasyOne)));
    }

    [Fact]
    public void HintWithNoneLeftDoesNothing()
    {
        var output = Game.Run(Game.Prefs("nHints\t0"), EasyOne.Then("move 1 2 Right", "click Hint", "wait 2"));
        Assert.Contains("Moves: 1", Game.Last(output));
        Assert.DoesNotContain("hint:", output);
        Assert.DoesNotContain("WinPopup", output);
    }

    [Fact]
    public void UndoTakesBackTheLastMoveAndClearResetsBoardAndCount()
    {
        var output = Game.Run(Game.Prefs(), EasyOne.Then("move 1 2 Left", "move 1 1 Bottom", "click Undo", "click Clear"));
        var steps = output.Split("\n> ");
        // Undo drops the second move, leaving one move; Clear then restores the starting board and
        // zero moves.
        Assert.Contains("Moves: 1", steps[5]);
        Assert.Contains("1     ┘  │  \n", steps[5]);
        Assert.Contains("2  └        ", steps[5]);
        Assert.Contains("Moves: 0", steps[6]);
        Assert.Contains("2     └     \n", steps[6]);
    }

    [Fact]
    public void NothingActsWhilePausedOrDuringAHint()
    {
        // While paused, Undo, Clear and Hint change nothing, and the default three hints remain.
        var paused = Game.Run(Game.Prefs(), EasyOne.Then("move 1 2 Left", "key Escape", "click Undo", "click Clear", "click Hint"));
        Assert.Contains("Moves: 1", Game.Last(paused));
        Assert.Contains("Hints: 3", Game.Last(paused));
        Assert.Contains("2  └        \n", Game.Last(paused));

        // During a hint, clicks and moves are ignored and the hint still plays through to the win.
        var twists = new[] { "click Twists", "click 02", "click Hint", "click Undo", "click Clear", "move 0 0 Right", "wait 2" };
        var hinting = Game.Run(Game.Prefs(), twists);
        Assert.Contains("Moves: 4", Game.Last(hinting));
        Assert.Contains("WinPopup", Game.Last(hinting));
    }
}
