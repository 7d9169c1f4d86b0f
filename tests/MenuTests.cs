/*
 * Checks the intro, the category screen and the level screen in the Host, each from a fresh or
 * seeded prefs folder; "show" prints the current screen and "key S" moves to the next category
 * group.
 */
using Xunit;

// The start, the category screen, opening a category, the level screen.
public class MenuTests
{
    [Fact]
    public void IntroFillsItsBarThenHandsOverToTheMainMenu()
    {
        // Waits of 1, then 2.3, then 2 seconds show the bar at half, then full, then the intro
        // scene unloaded and the main menu listed.
        var output = Game.RunScene(Game.Prefs(), "IntroScene", "wait 1", "wait 2.3", "wait 2");
        var parts = output.Split("\n> ");
        Assert.Contains("ProgressPercent: 50%", parts[1]);
        Assert.Contains("ProgressPercent: 100%", parts[2]);
        Assert.Contains("log: Ads: interstitial requested", parts[3]);
        Assert.Contains("log: Unload scene IntroScene", parts[3]);
        Assert.DoesNotContain("IntroCanvas", parts[3]);
        Assert.Contains("Name: Easy", parts[3]);
    }

    [Fact]
    public void CategoryScreenShowsProgressLocksAndPagesBetweenGroups()
    {
        var output = Game.Run(Game.Prefs(), "show", "key S");
        var first = output.Split("\n> ")[1];
        Assert.Contains("GroupName: Classic", first);
        Assert.Contains("TotalStars: 0", first);
        // On a fresh start Easy is open at 0 of 15, Medium is locked until Easy is finished, and
        // Hard needs 9 stars.
        Assert.Matches(@"Name: Easy\n.*\n *Progress: 0/15\n.*\n *Unlocked", first);
        Assert.Matches(@"Name: Medium\n.*\n *Progress: 0/6\n.*\n *Lock\n *PreviousLock", first);
        Assert.Matches(@"Name: Hard\n(.*\n){3} *Lock\n *StarLock\n *StarsNeeded: 9", first);
        Assert.Contains("GroupName: Bonus", Game.Last(output));
    }

    [Fact]
    public void LockedCategoriesExplainWhatOpensThem()
    {
        // Clicking locked categories shows why they are locked and never opens the level screen.
        var output = Game.Run(Game.Prefs(), "click Hard", "click UnlockClose", "click Medium");
        Assert.Contains("StarUnlock: This unlock this pack requires<color='yellow'> 9</color> stars. You are missing <color='green'>9</color> stars", output);
        Assert.Contains("PreviousUnlock: Finish <color='green'> Easy </color> to unlock this pack.", Game.Last(output));
        Assert.DoesNotContain("LevelSelectScreen", output);
    }

    [Fact]
    public void OpenCategoryShowsItsLevelsFirstOneOpen()
    {
        var output = Game.Run(Game.Prefs(), "click Easy", "click Back");
        var levels = output.Split("\n> ")[1];
        Assert.Contains("CategoryName: Easy", levels);
        Assert.Matches(@"Number: 01\n", levels);
        // Only level 01 is open; 02 to 05 show as locked, and a second page exists.
        foreach (var locked in new[] { "02", "03", "04", "05" }) Assert.Contains("LockedNumber: " + locked, levels);
        Assert.Contains("Page2", levels);
        Assert.Contains("CategorySelectScreen", Game.Last(output));
    }

    [Fact]
    public void ProgressOpensCategoriesByPreviousAndByStars()
    {
        // Five Easy levels with 3, 3, 3, 2 and 1 stars add up to 12, which the category screen
        // shows with Medium and Hard open; the Easy screen shows 12/15, and level 05's single star
        // comes before Dots.
        var prefs = Game.Prefs(Game.Progress(new[] { 0, 0, 3, 2 }, new[] { 0, 1, 3, 2 }, new[] { 0, 2, 3, 3 }, new[] { 0, 3, 2, 5 }, new[] { 0, 4, 1, 9 }));
        var output = Game.Run(prefs, "show", "click Easy");
        var categories = output.Split("\n> ")[1];
        Assert.Contains("TotalStars: 12", categories);
        Assert.Matches(@"Name: Medium\n.*\n.*\n.*\n *Unlocked", categories);
        Assert.Matches(@"Name: Hard\n.*\n.*\n.*\n *Unlocked", categories);
        var levels = Game.Last(output);
        Assert.Contains("CategoryStars: 12/15", levels);
        Assert.Matches(@"Number: 05\n *Star1\n *Dots", levels);
    }
}
