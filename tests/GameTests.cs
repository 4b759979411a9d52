/*
 * Drives the game through text commands sent to Host.Run ("wait", "click Class.Method", "key",
 * "enter", "focus", "hit") and checks the result three ways: scene objects looked up by name in
 * FrameLoop.objects, values stored in PlayerPrefs, and console lines captured while the commands
 * run. The constructor resets saved progress and restarts the host before every test. Some tests
 * change prefs and call Host.Start again so that the game reads the new values. The assembly
 * attribute turns off parallel runs, because PlayerPrefs, Console.Out, Host and static fields such
 * as LevelComplete.DiscountCount are shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the game through the host, with no saved progress and today's bonus
/// already claimed, then plays it with the host's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // The date uses the same yyyy-MM-dd format the theory at 134 writes. Marking today as
        // already claimed keeps the daily bonus popup hidden, as the check at 137 expects when
        // lastClaim is 0.
        PlayerPrefs.SetString("DailyBonusDate", DateTime.Today.ToString("yyyy-MM-dd"));
        // The prefs are set before the start, so the game reads the cleared progress and the
        // claimed bonus.
        Host.Start();
    }

    /// <summary>
    /// Runs each command in order and returns everything written to the console meanwhile, so
    /// assertions can search it for lines.
    /// </summary>
    static string Play(params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Console output is redirected into a fresh writer for each call, so one Play result never
        // includes text from earlier calls.
        Console.SetOut(output);
        foreach (var line in lines)
            Host.Run(line);
        // Restoring the previous writer stops later output from landing in a writer that is no
        // longer read.
        Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>
    /// Returns the first object with that exact name, or null when none is left. Callers that
    /// expect an object to be destroyed test this result as a bool instead of calling Active.
    /// </summary>
    static GameObject Scene(string name) => FrameLoop.objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// Dereferences the lookup, so it throws when no object has that name.
    /// </summary>
    static bool Active(string name) => Scene(name).activeInHierarchy;

    /// <summary>
    /// Requires the object to carry a Text component.
    /// </summary>
    static string TextOf(string name) => Scene(name).GetComponent<Text>().text;

    [Fact]
    public void MenuOpensWithItsIntroAndCameraFlyThrough()
    {
        // Output is captured from the first command, so the menu's ad status line must be printed
        // during these seven seconds.
        var seen = Play("wait 7");
        Assert.True(Active("mpage"));
        Assert.False(Active("setpage") || Active("storepage") || Active("loading") || Active("helppage"));
        // Compares the Vector3 string form, so the camera must sit exactly on these whole-number
        // coordinates.
        Assert.Equal("(0, 864, 482)", Scene("cam").transform.position.ToString());
        Assert.Equal(-137f, Scene("cam").transform.eulerAngles.y);
        Assert.Contains("Ad status: Menu, level 0", seen);
    }

    [Fact]
    public void DailyBonusHoldsTheMenuBackUntilClaimed()
    {
        // Clearing the claim date before a second start makes the game show the bonus popup.
        PlayerPrefs.DeleteAll();
        Host.Start();
        Assert.True(Active("dailyBonusPopup"));
        Assert.False(Active("mpage") || Active("LanguageChangeBtn"));
        var seen = Play("click Menu.ClaimButtonClick");
        Assert.Contains("Toast: 100 Cash Added Successfully", seen);
        // Cash starts at zero after DeleteAll, so the first claim alone gives 100.
        Assert.Equal(100, GameManager.GetAvailableCash());
        Assert.True(Active("mpage") && Active("LanguageChangeBtn"));
        Assert.False(Active("dailyBonusPopup"));
    }

    /// <summary>
    /// A claim yesterday continues from the stored day: day 3 leads to a payout of 400 and day 6 to
    /// 1000. A gap of two days pays 100, the same as a first claim. A claim today shows no popup,
    /// and the click pays 0.
    /// </summary>
    [Theory]
    [InlineData(-1, 3, 400)]
    [InlineData(-1, 6, 1000)]
    [InlineData(-2, 5, 100)]
    [InlineData(0, 5, 0)]
    public void DailyBonusDayFollowsYesterdaysAndPaysForIt(int lastClaim, int lastDay, int paid)
    {
        PlayerPrefs.SetString("DailyBonusDate", DateTime.Today.AddDays(lastClaim).ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("DailyBonusDay", lastDay);
        Host.Start();
        Assert.Equal(lastClaim != 0, Active("dailyBonusPopup"));
        // The click runs even when the popup is hidden, so the zero payout case checks that a
        // second claim on one day pays nothing.
        Play("click Menu.ClaimButtonClick");
        Assert.Equal(paid, GameManager.GetAvailableCash());
    }

    [Fact]
    public void SoundSettingIsKeptAcrossRestarts()
    {
        // The first Audio_Click mutes the sound. The restart then shows that the muted state was
        // saved, because the label and sprite are read back from it.
        Play("click Menu.OnSettingsClick", "click Menu.Audio_Click");
        Assert.True(Active("setpage"));
        Assert.Equal(0f, AudioListener.volume);
        Host.Start();
        Assert.Equal("SOUND-OFF", TextOf("audiotxt"));
        Assert.Equal("soundOFF", Scene("sound").GetComponent<Image>().sprite.name);
        // A second click turns the volume back to 1.
        Play("click Menu.Audio_Click");
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void StoreShowsCachedPricesAndPurchasesAnswerUnpaid()
    {
        // Only unlockall gets a cached price. Noads has none, so its label is expected to keep
        // "BUY".
        PlayerPrefs.SetString("unlockall", "$1.99");
        var seen = Play("click Menu.StoreClick", "click Menu.NoAdsClick", "click Menu.Onunlockallclick");
        Assert.True(Active("storepage") && Active("storeblackbg"));
        Assert.False(Active("mpage"));
        Assert.Equal("BUY", TextOf("noadscosttext"));
        Assert.Equal("$1.99", TextOf("unlockallcosttext"));
        Assert.Contains("Purchase noads: unpaid", seen);
        Assert.Contains("Purchase unlockall: unpaid", seen);
    }

    [Fact]
    public void HelpPageAndHomeBack()
    {
        Play("click Menu.OnHelpClick");
        Assert.True(Active("helppage"));
        Play("click Menu.OnHomeClick");
        Assert.False(Active("helppage") || Active("storepage"));
        Assert.True(Active("mpage"));
    }

    [Fact]
    public void ModeSelectionOpensAndGoesBack()
    {
        Play("click Menu.OnNewPlayClick");
        Assert.True(Active("ModeSelectionBG"));
        // Going back from mode selection and then opening theme selection must leave only the
        // theme page and the language button visible.
        Play("click Menu.OnModeBackClick", "click Menu.ThemeSelectionOn");
        Assert.False(Active("ModeSelectionBG"));
        Assert.True(Active("ThemeSelection") && Active("LanguageChangeBtn"));
    }

    [Theory]
    [InlineData("RampTheme", "URGame")]
    [InlineData("OnMissionTheme", "URGame_TaskMode")]
    [InlineData("CityThemeButton", "URGame")]
    [InlineData("AvatarThemeButton", "Avatar1")]
    public void ThemeButtonsLoadTheirScenes(string button, string scene)
    {
        // The instance is captured before the scene load. After the load the same object must
        // remain, with exactly one AdsManager in the scene.
        var ads = AdsManager.Instance;
        Play("click Menu." + button);
        Assert.Same(ads, AdsManager.Instance);
        Assert.Single(FrameLoop.objects, o => o.name == "AdsManager");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(scene, Menu.loadedlevelname);
        // Uses the GameObject's implicit bool, which is false once the menu page is gone after the
        // load.
        Assert.False(Scene("mpage"));
    }

    [Fact]
    public void MenuServiceButtonsUseTheStandIns()
    {
        var seen = Play("click Menu.OnMoreGamesClick", "click Menu.MenuFbShare", "click Menu.GSignIn",
            "click Menu.LeadeboardsShow", "click Menu.AchivementsShow");
        Assert.Contains("Open URL " + AdsManager.Instance.moreGamesUrl, seen);
        Assert.Contains("Facebook: not signed in", seen);
        // Sign-in, leaderboards and achievements each print one not-signed-in line, which makes
        // three.
        Assert.Equal(3, seen.Split('\n').Count(line => line.StartsWith("Play Games: not signed in")));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ThemeFollowsLevelNo(int level)
    {
        PlayerPrefs.SetInt("LevelNo", level);
        // Clearing the skybox first means a skybox left by an earlier test cannot satisfy the
        // check.
        RenderSettings.skybox = null;
        Play("click Menu.RampTheme");
        // Levels 0 to 3 activate only their own theme and task objects. For level 4 none of the
        // four is active and the skybox stays null.
        for (int i = 0; i < 4; i++)
            Assert.Equal(i == level, Active("Thems" + i) && Active("ThemTasks" + i));
        Assert.Equal(level < 4 ? "GiveSkyboxes" + level : null, RenderSettings.skybox?.name);
    }

    [Fact]
    public void DebugKeysAndRetry()
    {
        // Key Z raises LevelNo from 0 to 1 and prints "Error: 1". Key Delete then removes the key.
        var seen = Play("click Menu.RampTheme", "key Z");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.Contains("Error: 1", seen);
        Play("key Delete");
        Assert.False(PlayerPrefs.HasKey("LevelNo"));
        var before = Scene("AmbiColor");
        // Retry reloads URGame, which destroys the old AmbiColor object and writes LevelNo again.
        Play("click AmbiColor.Retry");
        Assert.False(before);
        Assert.Equal("URGame", Application.loadedLevelName);
        Assert.True(PlayerPrefs.HasKey("LevelNo"));
    }

    [Fact]
    public void HudShowsTheCashAndPlusOpensTheShop()
    {
        // 200 stored plus 50 added gives the 250 shown on the HUD.
        PlayerPrefs.SetInt("UltraRampAvailCash", 200);
        GameManager.AddCash(50);
        Play("click Menu.RampTheme");
        Assert.Equal("250", TextOf("TotalCash"));
        Play("click CashInGame.OnPlusClick");
        Assert.True(Active("shoppage"));
    }

    [Fact]
    public void FailZoneShowsLevelFail()
    {
        PlayerPrefs.SetInt("LevelNo", 2);
        // The fail zone is entered twice, yet Assert.Single at 262 demands exactly one LevelFail
        // status line for level 2.
        var seen = Play("click Menu.RampTheme", "enter FailCheck", "enter FailCheck", "wait 3");
        Assert.True(Active("LevelFailBg"));
        Assert.Single(seen.Split('\n'), line => line.StartsWith("Ad status: LevelFail, level 2"));
        Assert.Contains("Ad status: Menu, level 0", seen);
    }

    [Fact]
    public void TriggersFireOnlyForThePlayer()
    {
        Play("click Menu.OnMissionTheme");
        // The collider is not under the Player, and the triggers are sent OnTriggerEnter directly.
        // None of them may react, and the camera distance stays at 6.
        var stranger = new GameObject("Stranger").AddComponent<BoxCollider>();
        foreach (var trigger in new[] { "FailCheck", "ThiefCarBlast", "Triggerrrrrrr", "TaskTrigger" })
            Scene(trigger).SendMessage("OnTriggerEnter", stranger);
        Play("wait 3");
        Assert.False(Active("LevelFailBg") || Active("CarBlastParticle") || Active("MapCanvas") || Active("LCPage"));
        Assert.Equal(6f, Scene("Camee").GetComponent<RCC_Camera>().TPSDistance);
        // A collider parented under the Player counts as the player, so FailCheck fails the level.
        // Afterwards TaskTrigger opens neither the map nor the task briefing.
        var wheel = new GameObject("Wheel").AddComponent<BoxCollider>();
        wheel.transform.parent = Scene("Player").transform;
        Scene("FailCheck").SendMessage("OnTriggerEnter", wheel);
        Play("enter TaskTrigger", "wait 3");
        Assert.True(Active("LevelFailBg"));
        Assert.False(Active("MapCanvas") || Active("TaskBg"));
    }

    [Fact]
    public void MissionBriefingCountdownFailsTheLevelAtZero()
    {
        Play("click Menu.OnMissionTheme", "enter TaskTrigger");
        Assert.True(Active("MapCanvas") && Active("AllTasksInEachTheme" + TasksOn.TaskNum));
        Assert.Same(Scene("Player").transform, MapCanvasController.Instance.playerTransform);
        // A second entry prints the warning about a missing enabled collider, which shows the
        // trigger switched its collider off after the first entry.
        Assert.Contains("has no enabled collider", Play("enter TaskTrigger"));
        Play("wait 2.5");
        Assert.True(Active("TaskBg"));
        Assert.False(Active("mobilecontrols") || Active("pausebtn"));
        Assert.NotEqual("", TextOf("TaskPopUpDescriptions"));
        Play("click TaskPopUpHandler.Okclick", "wait 1");
        Assert.True(Active("TimerCanvas") && Active("mobilecontrols") && Active("pausebtn"));
        Assert.False(Active("TaskBg"));
        // After OK and one second the countdown reads 59. At 59.5 seconds the level has not
        // failed, and at 60.5 seconds it shows 0 and fails.
        Assert.Equal("59", TextOf("TimerText"));
        Play("wait 58.5");
        Assert.False(Active("LevelFailBg"));
        Play("wait 1");
        Assert.True(Active("LevelFailBg"));
        Assert.Equal("0", TextOf("TimerText"));
    }

    [Fact]
    public void CountdownStopsOnceTheLevelIsComplete()
    {
        // Completing the level after five seconds freezes the timer at 55, even after 70 more
        // seconds.
        Play("click Menu.OnMissionTheme", "click TaskPopUpHandler.Okclick", "wait 5", "click LevelComplete.ShowLCPage", "wait 70");
        Assert.False(Active("LevelFailBg"));
        Assert.Equal("55", TextOf("TimerText"));
    }

    [Fact]
    public void CaughtThiefCompletesTheMission()
    {
        // The thief trigger is entered twice. The blast, the material swap and, two seconds later,
        // the completion page must follow: 800 cash, LevelNo 1 and a stunt count of 1.
        Play("click Menu.OnMissionTheme", "enter ThiefCarBlast", "enter ThiefCarBlast");
        Assert.True(Active("CarBlastParticle"));
        Assert.Equal("NewMaterial", Scene("CarBody").GetComponent<MeshRenderer>().material.name);
        Assert.False(Active("LCPage"));
        Play("wait 2");
        Assert.True(Active("LCPage"));
        Assert.False(Active("BGMusic") || Active("mobilecontrols"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.Equal(800, GameManager.GetAvailableCash());
        Assert.Equal("800", TextOf("bonuscash"));
        Assert.Equal("800", TextOf("availablecash"));
        Assert.Equal(1, PlayerPrefs.GetInt("StuntUltraCOunt"));
    }

    [Theory]
    [InlineData("OnNextClick", 2, 2, 0, "sharepopup")]
    [InlineData("OnRetryClick", 4, 4, 0, "ratepopup")]
    [InlineData("OnNextClick", 4, 4, 1, null)]
    [InlineData("OnRetryClick", 3, 4, 0, null)]
    public void NextAndRetryShowShareOrRateAtTheirCountsElseReload(string button, int count, int firstRateLevel, int rated, string popup)
    {
        Play("click Menu.RampTheme");
        // Setting the first rate level lets each case choose its own count. A count of 4 matching
        // rateLevels[0] with IsRated 0 shows the rate popup, and a count of 2 shows the share
        // popup.
        AdsManager.Instance.rateLevels[0] = firstRateLevel;
        PlayerPrefs.SetInt("StuntUltraCOunt", count);
        PlayerPrefs.SetInt("IsRated", rated);
        // The page is kept before the click, because a reload destroys it and !page becomes true.
        // Only the cases without a popup reload.
        var page = LevelComplete.obj;
        Play("click LevelComplete." + button, "wait 3");
        Assert.Equal(popup == null, !page);
        if (popup != null)
            Assert.True(Active(popup) && !Active(popup == "sharepopup" ? "ratepopup" : "sharepopup"));
    }

    [Theory]
    [InlineData("OnShareClickOnPopup", "Facebook: not signed in")]
    [InlineData("OnRateClickOnPopup", "Open URL https://play.google.com/store/apps/details")]
    [InlineData("RateNShareCLose", "")]
    public void PopupButtonsReloadTheLevel(string button, string said)
    {
        Play("click Menu.RampTheme", "click LevelComplete.ShowRatePoup");
        Assert.Equal(AdsManager.Instance.rateMessage, TextOf("ratetext"));
        var page = LevelComplete.obj;
        // An empty expected string always matches, so the close button case only checks the reload
        // and the rated flag.
        Assert.Contains(said, Play("click LevelComplete." + button));
        Assert.False(page);
        Assert.Equal(button == "OnRateClickOnPopup", AdsManager.Instance.IsRated);
    }

    [Fact]
    public void RewardedVideosPayAndTheDoubleRewardLocksAfterOneClaim()
    {
        // Doubling the 800 completion reward gives 1600. The payout is checked only after focus
        // and half a second of waiting, and the double button must then be disabled.
        Play("click Menu.RampTheme", "click LevelComplete.ShowLCPage", "click LevelComplete.Reward2X", "focus", "wait 0.5");
        Assert.Equal(1600, GameManager.GetAvailableCash());
        Assert.Equal("1600", TextOf("availablecash"));
        Assert.False(Scene("doublereward").GetComponent<Button>().interactable);
        Play("click LevelComplete.FreeCashClick", "focus", "wait 0.5");
        // Free cash adds 500 to the 1600.
        Assert.Equal("2100", TextOf("availablecash"));
        Play("click LevelComplete.ShowLCPage", "focus");
        // Opening the completion page again makes the double button clickable once more.
        Assert.True(Scene("doublereward").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ShopShowsPricesAndPurchasesAnswerUnpaid()
    {
        // Only pack 3 has a cached price, so pack 1 must keep "BUY".
        PlayerPrefs.SetString("cashpack3", "$4.99");
        var seen = Play("click Menu.RampTheme", "click LevelComplete.OnCashClick", "click LevelComplete.BuyPack1",
            "click LevelComplete.BuyPack2", "click LevelComplete.BuyPack3", "click LevelComplete.BuyPack4",
            "click LevelComplete.BuyPack5", "click LevelComplete.NoAdsClick", "click LevelComplete.Onunlockallclick");
        Assert.True(Active("shoppage"));
        Assert.Equal("BUY", TextOf("pack1amt"));
        Assert.Equal("$4.99", TextOf("pack3amt"));
        // Every configured product must print an unpaid purchase, and cash must stay 0.
        foreach (var id in AdsManager.Instance.productIds)
            Assert.Contains("Purchase " + id.id + ": unpaid", seen);
        Assert.Equal(0, GameManager.GetAvailableCash());
        Play("click LevelComplete.OnStoreClose");
        Assert.False(Active("shoppage"));
    }

    [Fact]
    public void PauseHoldsTimersUntilResumed()
    {
        // With time scale 0, five seconds of waiting do not bring up the briefing that normally
        // shows after 2.5 seconds.
        Play("click Menu.OnMissionTheme", "enter TaskTrigger", "click LevelComplete.OnPauseClick", "wait 5");
        Assert.True(Active("pausePage"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Active("TaskBg"));
        // The second pause click resumes play, and the briefing then appears after 2.5 seconds.
        Play("click LevelComplete.OnPauseClick", "wait 2.5");
        Assert.False(Active("pausePage"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("TaskBg"));
    }

    [Theory]
    [InlineData("pauseRetry", "URGame")]
    [InlineData("OnHomeClick", "Menu")]
    public void LeavingAPausedLevelRestoresTime(string button, string scene)
    {
        Play("click Menu.RampTheme", "click LevelComplete.OnPauseClick");
        // The flag is set by hand, so the check at 416 shows that leaving the level clears it.
        EnterStartStunts.startedstunts = true;
        Play("click LevelComplete." + button);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(EnterStartStunts.startedstunts);
    }

    [Fact]
    public void SocialButtonsOpenTheirPages()
    {
        var seen = Play("click Menu.RampTheme", "click LevelComplete.OnShareClick", "click LevelComplete.OnTweeterShareClick",
            "click LevelComplete.OnWhatsappShareClick", "click LevelComplete.OnLCLikeClick", "click LevelComplete.OnLCMoreGamesClick");
        // The share URLs must carry the message escaped with Uri.EscapeDataString.
        var message = Uri.EscapeDataString(AdsManager.Instance.shareMessage);
        Assert.Contains("Facebook: not signed in", seen);
        Assert.Contains("Open URL https://twitter.com/intent/tweet?text=" + message, seen);
        Assert.Contains("Open URL https://api.whatsapp.com/send?text=" + message, seen);
        Assert.Contains("Open URL https://www.facebook.com/samplestudiogames/", seen);
        Assert.Contains("Open URL " + AdsManager.Instance.moreGamesUrl, seen);
    }

    [Theory]
    [InlineData(6, 0, 0, true)]
    [InlineData(7, 0, 0, false)]
    [InlineData(6, 1, 0, false)]
    [InlineData(6, 0, 1, false)]
    public void DiscountPopupOnEverySixthStartWhileNothingIsBought(int discountCount, int unlockAll, int discount, bool shown)
    {
        // The popup shows only when the counter is 6 and neither UnlockAll nor Discount is set.
        // The counter goes up by one on every level start whether or not it shows.
        LevelComplete.DiscountCount = discountCount;
        PlayerPrefs.SetInt("UnlockAll", unlockAll);
        PlayerPrefs.SetInt("Discount", discount);
        Play("click Menu.RampTheme", "wait 1.3");
        Assert.Equal(shown, Active("DiscountPopUp"));
        Assert.Equal(discountCount + 1, LevelComplete.DiscountCount);
    }

    [Fact]
    public void CameraPullsInOnItsTrigger()
    {
        Play("click Menu.RampTheme", "enter Triggerrrrrrr");
        // Entering the trigger changes the camera distance from 6 (see 275) to 0.8.
        Assert.Equal(0.8f, Scene("Camee").GetComponent<RCC_Camera>().TPSDistance);
    }

    [Fact]
    public void HitEffectAppearsAtTheImpactAndGoesAfterDestroyAfter()
    {
        Play("click Menu.RampTheme");
        // Setting DestroyAfter to 1 second gives the timing checked below: the effect is still
        // there at 0.8 seconds and gone at 1.0.
        Scene("HitEffect").GetComponent<HitEffect>().DestroyAfter = 1f;
        Play("hit 1 2 3");
        Assert.True(Active("Effect(Clone)"));
        // The hit at (1, 2, 3) puts the effect 0.1 higher on y, at (1, 2.1, 3).
        Assert.Equal("(1, 2.1, 3)", Scene("Effect(Clone)").transform.position.ToString());
        Play("wait 0.8");
        Assert.True(Scene("Effect(Clone)"));
        Play("wait 0.2");
        Assert.False(Scene("Effect(Clone)"));
    }

    [Fact]
    public void WeaponDescriptionFindsTheGunOnItsItem()
    {
        var rifle = new GameObject("Rifle");
        var gun = rifle.AddComponent<Gun>();
        // Gun is read from the Item's components. It is null when the item has no Gun, and also
        // when no Item is set.
        Assert.Same(gun, new WeaponDescription { Item = rifle }.Gun);
        Assert.Null(new WeaponDescription { Item = new GameObject("Stick") }.Gun);
        Assert.Null(new WeaponDescription().Gun);
    }
}
