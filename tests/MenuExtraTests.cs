/*
 * Checks menu flow in the Host: back-key handling, popup sounds and ads requests, first-run
 * defaults written to playerprefs.txt and reread on a later run, and the rate prompt shown after a
 * win. Output is split on "\n> " so steps[k] is what the k-th command printed.
 */
using Xunit;

// The back button and pause, popups, settings and first-run prefs,
// click sounds, the rate-us prompt.
public class MenuExtraTests
{
    static readonly string[] EasyOne = { "click Easy", "click 01" };

    [Fact]
    public void BackPausesAndResumesInPlayAndClosesHowToPlay()
    {
        // Escape closes How to Play; in play it pauses at step 5, so the move at step 6 is
        // ignored, and a second Escape resumes so the next move counts.
        var output = Game.Run(Game.Prefs(), new[] { "click HowToPlay", "key Escape" }.Then(EasyOne).Then("key Escape", "move 1 2 Left", "key Escape", "move 1 2 Left"));
        var steps = output.Split("\n> ");
        Assert.Contains("HowToPlay [button]", steps[1]);
        Assert.Contains("HowToPlayPopup", steps[1]);
        Assert.DoesNotContain("HowToPlayPopup", steps[2]);
        Assert.Contains("CategorySelectScreen", steps[2]);
        Assert.Contains("PausePopup", steps[5]);
        Assert.Contains("Moves: 0", steps[6]);
        Assert.DoesNotContain("PausePopup", steps[7]);
        Assert.Contains("Moves: 1", steps[8]);
    }

    [Fact]
    public void BackHidesTheRateUsPromptBeforeAnythingElse()
    {
        // Easy 01 is won in two moves, so WinReplay is step 5 and shows the rate prompt; Escape
        // then hides it without pausing, and the replayed board starts.
        var output = Game.Run(Game.Prefs(), EasyOne.Then(Game.Solution("Easy", 1)).Then("click WinReplay", "key Escape"));
        Assert.Contains("RateUs", output.Split("\n> ")[5]);
        Assert.DoesNotContain("RateUs", Game.Last(output));
        Assert.DoesNotContain("PausePopup", Game.Last(output));
        Assert.Contains("log: Sound: GameStart", Game.Last(output));
    }

    [Fact]
    public void PopupsPlayTheirSoundsAndWinRequestsAnInterstitial()
    {
        var output = Game.Run(Game.Prefs(), EasyOne.Then("click Pause", "click Resume").Then(Game.Solution("Easy", 1)));
        var steps = output.Split("\n> ");
        Assert.Contains("log: Sound: PopupShow", steps[3]);
        Assert.Contains("log: Sound: PopupHide", steps[4]);
        // The final winning move shows the win popup and only then asks for an interstitial;
        // pausing asks for none.
        Assert.Contains("log: Sound: PopupShow\nlog: Ads: interstitial requested", Game.Last(output));
        Assert.DoesNotContain("interstitial", steps[3]);
    }

    [Fact]
    public void FirstRunWritesDefaultsOnceAndTogglesKeepTheirValueAndSoundOffIsSilent()
    {
        var prefs = Game.Prefs();
        // On a fresh folder the first run writes defaults, including three hints, and turning
        // Sound off silences the click on Easy.
        var toggled = Game.Run(prefs, "click SoundToggle", "click Easy");
        Assert.Contains("SoundToggle [off]\n        Off\n      MusicToggle [on]\n        On", toggled);
        Assert.DoesNotContain("log: Sound:", toggled);
        Assert.Equal("3", Game.Saved(prefs, "nHints"));
        Assert.Equal("0", Game.Saved(prefs, "Sound"));
        // A restart keeps Sound off; once it is toggled back on at step 4, the click on Easy at
        // step 5 is heard.
        var restarted = Game.Run(prefs, "show", "click Easy", "click Back", "click SoundToggle", "click Easy").Split("\n> ");
        Assert.Contains("SoundToggle [off]\n        Off", restarted[1]);
        Assert.DoesNotContain("log: Sound:", restarted[2]);
        Assert.Contains("log: Sound: Click", restarted[5]);
    }

    [Fact]
    public void ClickingAButtonPlaysItsSound()
    {
        Assert.Contains("log: Sound: Click", Game.Run(Game.Prefs(), "click Easy"));
    }

    [Fact]
    public void AfterAWinThePromptHoldsTheNextBoardAndRateOpensTheStore()
    {
        var output = Game.Run(Game.Prefs(), EasyOne.Then(Game.Solution("Easy", 1)).Then("click WinNext", "click RateNow", "click Later"));
        var steps = output.Split("\n> ");
        Assert.Contains("Question: Enjoying the game? Rate us!", steps[5]);
        // The next board waits behind the rate prompt: no GameStart sound until Later at step 7.
        Assert.DoesNotContain("GameStart", steps[5] + steps[6]);
        Assert.Contains("log: OpenURL http://play.google.com/store/apps/details?id=com.example.rollaball", steps[6]);
        Assert.Contains("log: Sound: GameStart", steps[7]);
        Assert.Contains("0  ┌     ╴* \n", steps[7]);
    }
}
