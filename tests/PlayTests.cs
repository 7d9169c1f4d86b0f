/*
 * Plays levels in the Host and checks boards, the win flow, stars and saved progress, then tests
 * PlayerLevelDatabase and the board view model directly. Stars fall with moves beyond the two-move
 * solution of Easy 01: two extra moves give two stars, four extra give one. The last test replays
 * every shipped level's hint steps on a board built in memory, without the Host.
 */
using System.Collections.Generic;
using System.Linq;
using MatchThree;
using uFrame.Kernel;
using Xunit;

// Start a level, play and win it, the win popup, the hint award, saved progress.
public class PlayTests
{
    static readonly string[] EasyOne = { "click Easy", "click 01" };

    [Fact]
    public void StartingALevelShowsItsScrambledBoard()
    {
        var output = Game.Run(Game.Prefs(), EasyOne);
        var play = Game.Last(output);
        Assert.Contains("log: Sound: GameStart", play);
        Assert.Contains("Moves: 0", play);
        // Board rows are printed after their row number; these three lines are Easy 01's scrambled
        // start.
        Assert.Contains("0  ╷* ╷*    \n", play);
        Assert.Contains("1     ┘  │  \n", play);
        Assert.Contains("2     └     \n", play);
    }

    [Fact]
    public void MovesIntoFreeCellsJoinTheRoadWinAndOpenTheNextLevel()
    {
        var prefs = Game.Prefs();
        // The first two moves are refused, leaving zero moves at steps 3 and 4; the two solution
        // moves win at step 6, and Escape returns to the level screen.
        var output = Game.Run(prefs, EasyOne.Then("move 1 1 Top", "move 0 0 Right").Then(Game.Solution("Easy", 1)).Then("key Escape"));
        var steps = output.Split("\n> ");
        Assert.Contains("Moves: 0", steps[3]);
        Assert.Contains("Moves: 0", steps[4]);
        Assert.Contains("ball rolls: 0/0 0/1 1/1 1/0", steps[6]);
        Assert.Contains("WinPopup", steps[6]);
        // Level 0 of category 0 is saved with 3 stars in 2 moves.
        Assert.Contains("\"LevelId\":0,\"CategoryId\":0,\"nStar\":3,\"nMoves\":2", Game.Saved(prefs, "PlayerData"));
        // After level 01's three stars, the next slot is open and clickable, with number 02.
        Assert.Matches(@"Number: 01\n *Star1\n *Star2\n *Star3\n *LevelSlot\n *Open\n *Hit \[button\]\n *Number: 02", Game.Last(output));
    }

    [Fact]
    public void StarsCountTheMovesAboveTheHint()
    {
        // The detour moves a tile and back, adding two wasted moves each time it is played.
        var detour = new[] { "move 1 2 Right", "move 2 2 Left" };
        var twoStars = Game.Run(Game.Prefs(), EasyOne.Then(detour).Then(Game.Solution("Easy", 1)).Then("key Escape"));
        Assert.Matches(@"Number: 01\n *Star1\n *Star2\n *LevelSlot", Game.Last(twoStars));
        var oneStar = Game.Run(Game.Prefs(), EasyOne.Then(detour).Then(detour).Then(Game.Solution("Easy", 1)).Then("key Escape"));
        Assert.Matches(@"Number: 01\n *Star1\n *LevelSlot", Game.Last(oneStar));
    }

    [Fact]
    public void WinPopupReplaysGoesToTheNextLevelAndBackFromTheLast()
    {
        var replay = Game.Run(Game.Prefs(), EasyOne.Then(Game.Solution("Easy", 1)).Then("click WinReplay", "click Later"));
        Assert.Contains("2     └     \n", Game.Last(replay));
        var next = Game.Run(Game.Prefs(), EasyOne.Then(Game.Solution("Easy", 1)).Then("click WinNext", "click Later"));
        Assert.Contains("0  ┌     ╴* \n", Game.Last(next));
        // With levels 01 and 02 saved, winning 03 and clicking WinNext leaves no win popup in the
        // final output.
        var nextAtOnce = Game.Run(Game.Prefs(Game.Progress(new[] { 0, 0, 3, 2 }, new[] { 0, 1, 3, 2 })), new[] { "click Easy", "click 03" }.Then(Game.Solution("Easy", 3)).Then("click WinNext", "click Later"));
        Assert.DoesNotContain("WinPopup", Game.Last(nextAtOnce));
        // Twists 02 is won in four moves, so step 7 is "show", which lists the win popup with
        // WinCategory and no WinNext; WinCategory then opens the Twists level screen.
        var last = Game.Run(Game.Prefs(), new[] { "click Twists", "click 02" }.Then(Game.Solution("Twists", 2)).Then("show", "click WinCategory"));
        var popup = last.Split("\n> ")[7];
        Assert.Contains("WinCategory", popup);
        Assert.DoesNotContain("WinNext", popup);
        Assert.Contains("CategoryName: Twists", Game.Last(last));
    }

    [Fact]
    public void EveryFourthNewlyPassedLevelGivesAHint()
    {
        // With three levels already passed and no hints, winning Easy 04 makes the fourth passed
        // level, which saves one hint and nLevelPassed 4.
        var prefs = Game.Prefs("nHints\t0", Game.Progress(new[] { 0, 0, 3, 2 }, new[] { 0, 1, 3, 2 }, new[] { 0, 2, 3, 3 }));
        var output = Game.Run(prefs, new[] { "click Easy", "click 04" }.Then(Game.Solution("Easy", 4)));
        Assert.Contains("Hints: 1", Game.Last(output));
        Assert.Equal("1", Game.Saved(prefs, "nHints"));
        Assert.Equal("4", Game.Saved(prefs, "nLevelPassed"));
    }

    [Fact]
    public void ProgressIsKeptAcrossRestartsAndOnlyABetterResultReplacesIt()
    {
        var prefs = Game.Prefs();
        var detour = new[] { "move 1 2 Right", "move 2 2 Left" };
        // Runs of 4, 2 and 6 moves earn 2, 3 and 1 stars; only the 2-move run replaces the saved
        // row.
        Game.Run(prefs, EasyOne.Then(detour).Then(Game.Solution("Easy", 1)));
        Game.Run(prefs, EasyOne.Then(Game.Solution("Easy", 1)));
        Game.Run(prefs, EasyOne.Then(detour).Then(detour).Then(Game.Solution("Easy", 1)));
        Assert.Matches(@"Number: 01\n *Star1\n *Star2\n *Star3\n", Game.Last(Game.Run(prefs, "click Easy")));
        Assert.Contains("\"nStar\":3,\"nMoves\":2", Game.Saved(prefs, "PlayerData"));
    }

    [Fact]
    public void SavedRowKeepsMoreStarsThenFewerMoves()
    {
        // A first save reports FirstTime; more stars win even with more moves (12); with equal
        // stars fewer moves win (10), while 11 is rejected and Record reports the kept 10, all in
        // one row for the category and level.
        var database = new PlayerLevelDatabase { PlayerData = new List<PlayerLevelData>() };
        Assert.True(database.SaveData(new PlayerLevelData { CategoryId = 1, LevelId = 2, nStar = 2, nMoves = 9 }).FirstTime);
        Assert.True(database.SaveData(new PlayerLevelData { CategoryId = 1, LevelId = 2, nStar = 3, nMoves = 12 }).IsNewRecord);
        Assert.True(database.SaveData(new PlayerLevelData { CategoryId = 1, LevelId = 2, nStar = 3, nMoves = 10 }).IsNewRecord);
        var worse = database.SaveData(new PlayerLevelData { CategoryId = 1, LevelId = 2, nStar = 3, nMoves = 11 });
        Assert.False(worse.IsNewRecord);
        Assert.Equal(10, worse.Record);
        Assert.Single(database.PlayerData);
        Assert.Equal(10, database.GetLevelData(1, 2).nMoves);
        Assert.Null(database.GetLevelData(2, 2));
    }

    [Fact]
    public void EveryShippedLevelIsWonByReplayingItsHintSteps()
    {
        var categories = new[] { "Easy", "Medium", "Hard", "Twists", "Sprint" };
        foreach (var level in categories.SelectMany(Game.Levels))
        {
            // Each level's start cells go into a fresh board view model; the hint steps are then
            // replayed in reverse by swapping tile points, each move checked as allowed and made
            // by a Normal tile, and the board must be won only at the end.
            var board = new RollABallBoardViewModel(new EventAggregator()) { LevelDescriptor = level };
            var cells = level.InitItems();
            for (int i = 0; i < cells.Length; i++)
            {
                var item = new RollABallItemViewModel(new EventAggregator()) { Point = level.GetPointFromIndex(i), Bitmask = cells[i].Bitmask, Type = cells[i].TileType, Active = true };
                board.Items.Add(item);
            }
            Assert.False(board.IsWin());
            foreach (var step in Enumerable.Reverse(level.HintSteps))
            {
                var from = level.GetPointFromIndex(step.point2);
                var to = level.GetPointFromIndex(step.point1);
                Assert.True(board.MovableAtDirection(from, from.SubAsBitmask(to)));
                var tile = board.Items.First(x => x.Point == from);
                Assert.Equal(ItemType.Normal, tile.Type);
                board.Items.First(x => x.Point == to).Point = from;
                tile.Point = to;
            }
            Assert.True(board.IsWin());
        }
    }
}
