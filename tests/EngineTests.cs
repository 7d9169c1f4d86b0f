/*
 * Exercises game components inside the test process: Kernel loads a scene holding a uFrameKernel
 * object with the system under test beneath it and runs one frame, after which tests resolve view
 * models from uFrameKernel.Container or call handlers directly. Timed behaviour is checked by
 * stepping Engine.RunFrame or Engine.Advance between assertions. The share test instead runs a
 * scene in the Host process through Game.RunScene.
 */
using System.Linq;
using AudienceNetwork;
using MatchThree;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Level pages, endless order, sharing, the ads test view models, the native ad, score labels,
// pager swipes and the person record, in-process on the engine stand-in's frame loop (one class,
// so one at a time).
public class EngineTests
{
    /// <summary>
    /// Runs one frame after loading so the kernel and the parented system get their startup calls
    /// before the caller reads uFrameKernel.Container; SetParent with false keeps the system's
    /// local transform.
    /// </summary>
    static void Kernel(Component system)
    {
        Engine.Load(() =>
        {
            var kernel = new GameObject("Kernel");
            kernel.AddComponent<uFrameKernel>();
            system.transform.SetParent(kernel.transform, false);
        });
        Engine.RunFrame();
    }

    [Fact]
    public void ALevelSlotPastThePagesHeldGetsItsOwnPage()
    {
        Kernel(new GameObject("Loader").AddComponent<LevelManagerSystemLoader>());
        var root = uFrameKernel.Container.Resolve<LevelSelectRootViewModel>("LevelSelectRoot");
        uFrameKernel.Container.Inject(root);
        root.MaxLevelInAPage = 4;
        // With four slots a page, slot 9 sits on page 9 / 4 = 2 at position 9 % 4 = 1, so Pages
        // must reach three pages and the slot must be the second one on the third page.
        var slot = root.GetLevelSlot(9);
        Assert.Equal(3, root.Pages.Count);
        Assert.Same(root.Pages[2].LevelSlots[1], slot);
    }

    [Fact]
    public void EndlessPlayWalksEachNewShuffleFromItsFirstLevel()
    {
        var levels = new GameObject("Levels").AddComponent<LevelManagerService>();
        Kernel(levels);
        var group = new GameObject("TimeTrial").AddComponent<CategoryGroup>();
        var sprint = new GameObject("Sprint").AddComponent<RollABallCategory>();
        sprint.RollABallLevels.AddRange(Game.Levels("Sprint"));
        group.Categories.Add(sprint);
        levels.PlayExternalCategoryCommnadHandler(new PlayExternalCategoryCommnad { CategoryGroup = group });
        // Six calls walk past the end of the three-level category; a false return records -1,
        // which would fail the comparison, and the expected ids repeat the same order after the
        // third level.
        var ids = Enumerable.Range(0, 6).Select(_ => levels.PlayNextLevel() ? levels.CurrentLevel.LevelId : -1).ToArray();
        Assert.Equal(new[] { 1, 2, 0, 1, 2, 0 }, ids);
    }

    [Fact]
    public void ShareButtonTakesAScreenshotAndSharesIt()
    {
        var output = Game.RunScene(Game.Prefs(), "ServiceTestScene", "click ShareUltilities");
        // The screenshot log must come right before the share line, which carries the caption, the
        // message and the captured picture's size.
        Assert.Contains("log: Screen log: Capture Screenshot and share\nlog: Share: caption \"This is caption\", message \"This is message\", picture 720x1280", output);
    }

    [Fact]
    public void ServiceLoaderTracksTheAdsTestViewModels()
    {
        Kernel(new GameObject("Loader").AddComponent<MyServiceSystemLoader>());
        var ads = uFrameKernel.Container.Resolve<MyGoogleMobileAdsTestControllerBase>();
        Assert.NotNull(ads.MyServiceRoot);
        var viewModel = ads.CreateMyGoogleMobileAdsTest();
        // Creating a view model registers it in the tracked list, and DisposingViewModel removes
        // it again.
        Assert.Same(viewModel, ads.MyGoogleMobileAdsTestViewModels.Single());
        ads.DisposingViewModel(viewModel);
        Assert.Empty(ads.MyGoogleMobileAdsTestViewModels);
    }

    [Fact]
    public void NativeAdImpressionRunsItsHandlerOnTheNextFrame()
    {
        var ad = new NativeAd();
        int impressions = 0;
        ad.NativeAdWillLogImpression = () => impressions++;
        // Calls the bridge callback by name with a single null argument; the count stays zero
        // until the next frame, so the handler is queued to the frame loop rather than run inside
        // Invoke.
        new NativeAdBridgeImpressionListenerProxy(ad, null).Invoke("onLoggingImpression", new object[] { null });
        Assert.Equal(0, impressions);
        Engine.RunFrame();
        Assert.Equal(1, impressions);
    }

    [Fact]
    public void ScoreLabelsAreSpawnedShownAndReusedOnceHidden()
    {
        new GameObject("Pool").AddComponent<PoolManager>();
        var template = Engine.Asset(new GameObject("Score"));
        template.AddComponent<Text>();
        PoolManager.Instance.HUDScore_Prefab = template.AddComponent<PoolHUDScore>();
        PoolManager.Instance.HUDScore_Container = new GameObject("Scores").transform;
        var red = new Color(1, 0, 0);

        var first = PoolManager.Instance.SpawnHUDScore(5, new Vector2(40, 20), new Vector3(1, 2, 0), red);
        Assert.Equal("5", first.TxtScore.text);
        Assert.Equal(red, first.TxtScore.color);
        Assert.Equal(new Vector2(40, 20), ((RectTransform)first.transform).sizeDelta);
        Assert.Equal(new Vector3(1, 2, 0), first.transform.localPosition);
        // The first label is still showing, so a second spawn must produce a separate object.
        var second = PoolManager.Instance.SpawnHUDScore(6, new Vector2(40, 20), Vector3.zero, red);
        Assert.NotSame(first, second);
        // After 1.1 seconds the first label has hidden itself; the next spawn reuses it with new
        // text, and the container still holds only the two objects made so far.
        Engine.Advance(1.1f);
        Assert.False(first.gameObject.activeSelf);
        Assert.Same(first, PoolManager.Instance.SpawnHUDScore(7, new Vector2(40, 20), Vector3.zero, red));
        Assert.Equal("7", first.TxtScore.text);
        Assert.Equal(2, PoolManager.Instance.HUDScore_Container.childCount);
    }

    [Fact]
    public void InnerPagesPassHorizontalSwipesToThePagerAndKeepVerticalOnes()
    {
        // Builds a horizontal pager over a grid of 400-wide cells spaced 20 apart, holding two
        // pages that each carry their own ScrollRect and a VerticalScrollRect.
        var pager = new GameObject("Pager");
        var scroll = pager.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)new GameObject("Content").transform;
        scroll.content.SetParent(pager.transform, false);
        var grid = scroll.content.gameObject.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(400, 600);
        grid.spacing = new Vector2(20, 0);
        var pages = Enumerable.Range(0, 2).Select(i =>
        {
            var page = new GameObject("Page" + i);
            page.transform.SetParent(scroll.content, false);
            page.AddComponent<ScrollRect>().content = (RectTransform)page.transform;
            return page.AddComponent<VerticalScrollRect>();
        }).ToList();
        var snap = pager.AddComponent<Snap2DScrollRect>();
        snap.viewFirst = true;
        snap.PaginationContainer = new GameObject("Dots").transform;
        var dot = Engine.Asset(new GameObject("Dot"));
        snap.PaginationPrefab = dot.AddComponent<PaginationScript>();
        snap.PaginationPrefab.On = new GameObject("On");
        snap.PaginationPrefab.On.transform.SetParent(dot.transform, false);
        // LevelPageShow is static, so it is reset before the pager's first frames.
        Snap2DScrollRect.LevelPageShow = 0;
        var canvas = new GameObject("Canvas", typeof(Canvas), typeof(CanvasExtensions));
        Engine.Advance(1);
        Assert.Same(canvas.GetComponent<Canvas>(), CanvasExtensions.MainCanvas);

        // A first drag mostly vertical (3, 40) stays with the page, so the pager keeps page 0 even
        // though the drag ends 100 to the left.
        Swipe(pages[0], new Vector2(3, 40), new Vector2(-100, 40));
        Assert.Equal(0, snap.currentPage);
        // A first drag mostly horizontal (-40, 3) goes to the pager, which settles on page 1 after
        // a second of frames.
        Swipe(pages[0], new Vector2(-40, 3), new Vector2(-100, 3));
        Engine.Advance(1);
        Assert.Equal(1, snap.currentPage);
        // The expected position is -(20 + 1.5 * 400) = -620, compared to three decimal places.
        Assert.Equal(-(20 + 1.5f * 400), scroll.content.localPosition.x, 3);
        Assert.True(snap.PaginationContainer.GetChild(1).GetChild(0).gameObject.activeSelf);
        // A short drag 30 to the right, released where it moved, does not leave page 1.
        Swipe(pages[1], new Vector2(30, 0), new Vector2(30, 0));
        Engine.Advance(1);
        Assert.Equal(1, snap.currentPage);
        snap.Clear(false);
        Engine.Advance(1);
        snap.currentPage = 0;
        Assert.True(snap.PaginationContainer.GetChild(0).GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// Every drag starts at the origin; the first OnDrag offset is what the tests vary to make a
    /// swipe read as vertical or horizontal.
    /// </summary>
    static void Swipe(VerticalScrollRect page, Vector2 through, Vector2 end)
    {
        page.OnBeginDrag(new PointerEventData { position = Vector2.zero });
        page.OnDrag(new PointerEventData { position = through });
        page.OnEndDrag(new PointerEventData { position = end });
    }

    [Fact]
    public void PersonRecordFormatsItsFields()
    {
        var person = new Person { Id = 1, Name = "Ann", Surname = "Lee", Age = 30 };
        // Two spaces precede Surname in the expected text, so ToString's exact spacing is part of
        // the check.
        Assert.Equal("[Person: Id=1, Name=Ann,  Surname=Lee, Age=30]", person.ToString());
    }
}
