/*
 * Drives whole player journeys through the host commands GameTest wraps (Start, Run, WaitFor,
 * TapTarget), then checks the scene objects, PlayerPrefs values, store balances and Engine log
 * lines each journey leaves. Every test begins from GameTest's fresh state, so PlayerPrefs, IStore
 * and Stat calls placed before Start seed what the home scene reads on its first frames. Store,
 * ad, social, share and URL calls are checked as text lines in Engine.Logs. A second class fetches
 * house ads through a local HouseAdServer and opens each Notification popup type directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, through the program as host/ joins it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartShowsHomeWithScoresSoundOffersAndCharacter()
    {
        // The prefs are written before Start so the home scene reads them on its first frames;
        // with isSound at 1 the toggle is expected to show its SoundOff sprite.
        PlayerPrefs.SetInt(CONSTANT.KEY_HS, 9);
        PlayerPrefs.SetInt("lastScore", 4);
        PlayerPrefs.SetInt("isSound", 1);
        PlayerPrefs.SetInt(SocialService.PLAYER_SIGNED_IN, 1);
        Start("wait 0.2");
        Assert.Equal("4", TextOf("LastScore"));
        Assert.Equal("9", TextOf("BestScore"));
        Assert.Equal("SoundOff", Find("ToggleSound").GetComponent<Image>().sprite.name);
        // With Stat empty and no coins given, the free offer, the extra items button and the
        // resume button are all expected to be absent.
        Assert.Null(Find("FreeOffer"));
        Assert.Null(Find("MoreItems"));
        Assert.Null(Find("ResumeRun"));
        Assert.NotNull(Find("DrummerEffect(Clone)"));
        // Starting is expected to write the sign-in flag back as 0 rather than delete it, so
        // HasKey still holds.
        Assert.Equal(0, PlayerPrefs.GetInt(SocialService.PLAYER_SIGNED_IN));
        Assert.True(PlayerPrefs.HasKey(SocialService.PLAYER_SIGNED_IN));
        Assert.True(Logged("Analytics scene_Home"));
    }

    [Fact]
    public void PlayScoresTargetsAndEndsWhenARowPassesTheBottom()
    {
        // An authenticated local user lets the score-5 achievement report reach the log later in
        // this test.
        Social.localUser.authenticated = true;
        StartGame();
        // Climbs tile, column, side, row: the same three parents that WrongTile walks, so row is
        // the whole first row.
        var row = TilesManager.target.transform.parent.parent.parent.gameObject;
        TapTarget();
        // An extra tap right after the scoring one is expected to add nothing, keeping the score
        // at 1.
        Run("tap target");
        Assert.Equal(1, ScoreManager.score);
        // Four more scoring taps take the score from 1 to 5, the value the achievement report
        // names.
        for (int i = 0; i < 4; i++) TapTarget();
        Assert.Equal(5, ScoreManager.score);
        Assert.Equal("5", TextOf("Score"));
        Assert.True(Logged("Social.ReportProgress ACHIEVEMENT_ID_SCORE_5"));
        Assert.True(row.GetComponent<RowManager>().rowChecked);
        Assert.NotNull(Find("HitEffect(Clone)"));
        // One second on, the first row is no longer active and the fall speed has risen past 3.
        Run("wait 1");
        Assert.False(row.activeSelf);
        Assert.True(TilesManager.speed > 3);
        // No wrong tap follows, so the run can only end by a row passing the bottom; WaitFor steps
        // frames for up to 30 seconds until level 0 loads.
        WaitFor(() => Application.loadedLevel == 0);
        Run("wait 0.1");
        Assert.Equal("5", TextOf("LastScore"));
        Assert.Equal("5", TextOf("BestScore"));
        // The run is recorded once: last and best both 5, and Stat counts one game, returned as a
        // string.
        Assert.Equal("1", Stat.GetTotalGamePlayed());
    }

    [Fact]
    public void ColoursShowTheTargetAndTheBottomTakesTheRowsColour()
    {
        StartGame();
        // GodMod keeps the run going without taps, so the bottom colour can be watched for up to
        // 40 seconds.
        Run("click GodMod");
        var borders = Object.FindObjectsOfType<BorderColorManager>();
        // Each border's left sprite shows the bank colour found at that border's targetColor
        // index.
        Assert.All(borders, b => Assert.Equal(ColorBank.Instance.colors[b.targetColor], b.spLeft.color));
        var bottom = Find("BottomColor").GetComponent<Image>();
        var first = bottom.color;
        WaitFor(() => bottom.color != first, 40);
        Assert.NotNull(Find("StormText(Clone)"));
        // Of the borders already sent, the highest on screen is taken, and the bottom image must
        // show its bank colour.
        var passed = borders.Where(b => b.alreadySend).OrderByDescending(b => b.transform.position.y).First();
        Assert.Equal(ColorBank.Instance.colors[passed.targetColor], bottom.color);
    }

    [Fact]
    public void TutorialStopsTheRowsAtTheTargetAndCancelGoesHome()
    {
        // Play is clicked without StartGame's Stat.IsFirstTime call, so this first Play runs the
        // tutorial.
        Start("click Play", "wait 1");
        Assert.True(Tutorial.isInTutorial);
        // The tutorial is expected to halt the rows (speed 0) once the target is below y -2.
        WaitFor(() => TilesManager.target.transform.position.y < -2 && TilesManager.speed == 0);
        Run("wait 1");
        // A second later the target has not sunk past y -4.5, and the hand sits at the target's x.
        Assert.True(TilesManager.target.transform.position.y > -4.5f);
        Assert.Equal(TilesManager.target.transform.position.x, Find("TutorialHand").transform.position.x);
        var target = TilesManager.target;
        // The tutorial tap moves the target to a new tile without scoring.
        Run("tap target");
        Assert.NotSame(target, TilesManager.target);
        Assert.Equal(0, ScoreManager.score);
        // Cancel leads home; the next Play is a normal run, shown by its Score text.
        Run("click CancelTutorial", "wait 1.5", "click Play", "wait 1");
        Assert.False(Tutorial.isInTutorial);
        Assert.NotNull(Find("Score"));
    }

    [Fact]
    public void PauseStopsTimeUntilItsButtonResumes()
    {
        StartGame();
        // Escape during play opens the PAUSE popup, sets timeScale to 0 and sets
        // GlobalData.isInPause.
        Run("key escape");
        Assert.True(PopUpShows(Notification.TYPE.PAUSE));
        Assert.Equal(0, Time.timeScale);
        Assert.True(GlobalData.isInPause);
        Run("wait 1", "click Ok", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Notification.Notify.isOpened);
        // The host's pause command is expected to open the same popup as the escape key.
        Run("pause");
        Assert.True(PopUpShows(Notification.TYPE.PAUSE));
    }

    [Fact]
    public void BackGoesHomeAndAtHomeAsksToQuit()
    {
        // Back from Statistics returns to level 0, where escape asks to quit instead of leaving.
        Start("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.Equal(0, Application.loadedLevel);
        Run("key escape", "wait 1");
        Assert.True(PopUpShows(Notification.TYPE.EXIT));
        // No only closes the popup; Yes is what sets Engine.QuitRequested.
        Run("click No", "wait 1");
        Assert.False(Notification.Notify.isOpened);
        Assert.False(Engine.QuitRequested);
        Run("key escape", "click Yes", "wait 1");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void StatisticsShowTheGamesPlayed()
    {
        StartGame();
        TapTarget();
        TapTarget();
        TapTarget();
        // Three scores and then a tap on the wrong tile end the run at 3, so best, total and
        // average all read 3.
        Engine.Tap(WrongTile());
        WaitFor(() => Application.loadedLevel == 0);
        Run("click Statistics", "wait 1");
        Assert.Equal("3", TextOf("BestScore"));
        Assert.Equal("1", TextOf("GamesPlayed"));
        Assert.Equal("3", TextOf("TotalScore"));
        Assert.Equal("3", TextOf("Average"));
        // Time is shown as h:mm:ss; the Stat test below gives 1:02:05 for 3000 + 725 = 3725
        // seconds.
        Assert.Equal("0:00:01", TextOf("TimeSpent"));
    }

    [Fact]
    public void LanguageChangesTextsAndLasts()
    {
        Start("click Language", "wait 1");
        Assert.Equal("Rate", TextOf("rate"));
        // The Spanish click relabels the texts at once and gives its BG the SelectedLanguage
        // sprite.
        Run("click Spanish");
        Assert.Equal("Idioma", TextOf("language"));
        Assert.Equal("Valorar", TextOf("rate"));
        Assert.Equal("SelectedLanguage", Find("Spanish").transform.Find("BG").GetComponent<Image>().sprite.name);
        // Unlike Relaunch, only the engine is reset here, not the scripts' statics; the log is
        // silenced as Relaunch does when TEST_LOG is unset, and Spanish must still be chosen
        // afterwards.
        Engine.Reset();
        Engine.Output = null;
        Start("click Language", "wait 1");
        Assert.Equal("Idioma", TextOf("language"));
        Assert.Equal("SelectedLanguage", Find("Spanish").transform.Find("BG").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MoreGamesShowsThePreloadedAdsAndOpensTheStore()
    {
        Start("click MoreGames", "wait 1");
        var items = Object.FindObjectsOfType<MoreGameUiItem>();
        // Three items are built from the preloaded ads; the first one's texture is named after its
        // app id.
        Assert.Equal(3, items.Length);
        Assert.Equal("com.example.colorjump", items[0].GetComponent<RawImage>().texture.name);
        // Clicking the item is expected to open that app's store page through OpenURL.
        Run("click MoreGameItem(Clone)");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.colorjump"));
    }

    [Fact]
    public void CharacterIsBoughtWithCoinsAndShownAtHome()
    {
        // Coins given before Start show up as the purchase page's balance.
        IStore.Give("vc", 99);
        Start("click PurchasePage", "wait 1");
        Assert.Equal("99", Find("Balance").transform.Find("Holder").GetComponent<Text>().text);
        Assert.Equal(3, Find("UICharacterItemHolder").transform.childCount);
        // Drummer starts unlocked, while Rocker and Jazzer are locked.
        Assert.False(Find("Drummer").transform.Find("Locker").gameObject.activeSelf);
        Assert.True(Find("Rocker").transform.Find("Locker").gameObject.activeSelf);
        // At 99 coins the Rocker purchase fails: the not-enough sound plays and the balance
        // holder's animator gets its trigger.
        Run("click Rocker");
        Assert.True(SoundManager.Instance.notEnoughRuby.isPlaying);
        Assert.True(Logged("Animator Holder SetTrigger isTrigger"));
        // One more coin makes 100, exactly the price the purchase log names, so the balance drops
        // to 0.
        IStore.Give("vc", 1);
        Run("click Rocker");
        Assert.True(Logged("IStore.Buy Rocker: 100 vc taken"));
        Assert.Equal("0", Find("Balance").transform.Find("Holder").GetComponent<Text>().text);
        Assert.False(Find("Rocker").transform.Find("Locker").gameObject.activeSelf);
        Run("click Back", "wait 1");
        // The purchase also selects Rocker, so home shows its effect in place of Drummer's.
        Assert.NotNull(Find("RockerEffect(Clone)"));
        Assert.Null(Find("DrummerEffect(Clone)"));
        Run("click PurchasePage", "wait 1");
        Assert.False(Find("Rocker").transform.Find("Locker").gameObject.activeSelf);
        Assert.True(Find("Jazzer").transform.Find("Locker").gameObject.activeSelf);
        // Clicking a character already owned selects it without a second purchase.
        Run("click Drummer");
        Assert.False(Logged("IStore.Buy Drummer"));
        Run("click Back", "wait 1");
        Assert.NotNull(Find("DrummerEffect(Clone)"));
    }

    [Fact]
    public void OffersGiveTheFirstTimeGiftAndACharacter()
    {
        // Three recorded games make the free offer appear; 20 coins plus the gift give 100, so the
        // gift is 80.
        for (int i = 0; i < 3; i++) Stat.RecordGame(1, 10);
        IStore.Give("vc", 20);
        Start("wait 0.1", "click FreeOffer");
        Assert.Equal(100, IStore.GetBalance("vc"));
        Assert.NotNull(Find("Success80"));
        Assert.NotNull(Find("CharacterOffer"));
        // The character offer then spends all 100 coins and unlocks exactly one of Rocker and
        // Jazzer.
        Run("click CharacterOffer");
        Assert.NotNull(Find("CharacterUnlocked"));
        Assert.Null(Find("CharacterOffer"));
        Assert.Equal(0, IStore.GetBalance("vc"));
        Assert.Single(new[] { "Rocker", "Jazzer" }, IStore.IsPurchased);
    }

    [Fact]
    public void FortuneWheelGivesCoinsAndOpensItsScene()
    {
        // No coins are given first, so all 100 on the balance come from the wheel.
        Start("click FortuneWheel", "wait 1");
        Assert.Equal(100, IStore.GetBalance("vc"));
        Assert.Equal("FortuneWheel", Application.loadedLevelName);
    }

    [Fact]
    public void RevivalAfterTheFirstAdContinuesTheRunWithItsScore()
    {
        StartGame();
        // GodMod and 75 seconds of frames build a score of 70 or more without any taps.
        Run("click GodMod", "wait 75");
        int score = ScoreManager.score;
        Assert.True(score >= 70);
        // Clearing dontDie lifts GodMod's protection, so this wrong tap ends the run and brings
        // the REVIVAL popup.
        ClickListner.dontDie = false;
        Engine.Tap(WrongTile());
        WaitFor(() => Notification.Notify.isOpened);
        Assert.True(PopUpShows(Notification.TYPE.REVIVAL));
        Assert.NotNull(Find("RevivalTimer"));
        // The current Manage instance is kept so that a different one shows the scene was loaded
        // again after Yes.
        var manage = Manage.Instance;
        Run("click Yes");
        WaitFor(() => Manage.Instance != manage);
        Run("wait 0.5");
        Assert.True(Logged("AdManager.Show RewardVideo REVIVAL_OFFER"));
        // The revived run keeps the score it had before the wrong tap.
        Assert.Equal(score, ScoreManager.score);
        Assert.Equal(score.ToString(), TextOf("Score"));
        // RemoveAd without payment is logged as an unpaid buy, and restore is logged as well.
        Run("click RemoveAd", "click RestorePurchase");
        Assert.True(Logged("IStore.Buy .removead: unpaid"));
        Assert.True(Logged("IStore.Restore"));
        // One more point, then a wrong tap: the revived run and the first part count as a single
        // game totalling score + 1.
        Run("tap target", "wait 0.5");
        Engine.Tap(WrongTile());
        WaitFor(() => Application.loadedLevel == 0);
        Assert.Equal("1", Stat.GetTotalGamePlayed());
        Assert.Equal((score + 1).ToString(), Stat.GetTotalScore());
    }

    [Fact]
    public void RateOpensTheStoreAndAsksOnceAfterThirtyGames()
    {
        // Thirty recorded games make the home scene ask for a rating as soon as it starts.
        for (int i = 0; i < 30; i++) Stat.RecordGame(1, 10);
        Start("wait 0.1");
        Assert.True(PopUpShows(Notification.TYPE.RATE));
        Run("click Yes", "wait 1");
        Assert.Single(Engine.Logs, l => l.Contains("OpenURL https://play.google.com/store/apps/details?id=com.thecyravan.drumheads"));
        // Coming home again must not ask a second time, while the Rate button opens the store
        // directly, giving two OpenURL lines.
        Run("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.False(Notification.Notify.isOpened);
        Run("click Rate");
        Assert.Equal(2, Engine.Logs.Count(l => l.Contains("OpenURL https://play.google.com/store/apps/details?id=com.thecyravan.drumheads")));
    }

    [Fact]
    public void ShareAsksThePermissionAndSharesTheBestScore()
    {
        // With a best of 42, the share text carries 42 once the storage permission has been asked.
        PlayerPrefs.SetInt(CONSTANT.KEY_HS, 42);
        Start("click Share");
        Assert.True(Logged("Permission asked: android.permission.WRITE_EXTERNAL_STORAGE"));
        Assert.True(Logged("Share: My score | I just managed a score of 42! Can you beat it?"));
    }

    [Fact]
    public void LeaderboardWithoutSignInShowsTheNetworkPopup()
    {
        // After Relaunch the local user is not authenticated, so the leaderboard opens the network
        // ERROR popup.
        Start("click Leaderboard");
        Assert.True(PopUpShows(Notification.TYPE.ERROR));
        Assert.Equal("There was a problem connecting to the network.", Notification.Notify.UIPopUpDescription.text);
        Run("click Ok", "wait 1");
        // Once authenticated, both buttons open the platform's own UIs.
        Social.localUser.authenticated = true;
        Run("click Leaderboard", "click Achievement");
        Assert.True(Logged("Social.ShowLeaderboardUI"));
        Assert.True(Logged("Social.ShowAchievementsUI"));
    }

    [Fact]
    public void FacebookFailuresReachTheReceiver()
    {
        // The Facebook calls fail here; a failed login is only logged, while a failed share also
        // opens an ERROR popup.
        Start("click ConnectFB");
        Assert.True(Logged("Event Name LOGIN_FAILED"));
        Assert.False(Notification.Notify.isOpened);
        Run("click ShareOnFacebook");
        Assert.True(Logged("Event Name SHARE_FAILED"));
        Assert.True(PopUpShows(Notification.TYPE.ERROR));
        // A clicked like button is removed and stays gone after the home scene loads again.
        Run("click FacebookLike");
        Assert.Null(Find("FacebookLike"));
        Run("click Ok", "wait 1", "click Statistics", "wait 1", "click Back", "wait 1");
        Assert.Null(Find("FacebookLike"));
    }

    [Fact]
    public void SoundToggleSwapsTheSpriteAndLasts()
    {
        // Sound starts on, so the first click turns it off and shows SoundOff.
        Start("click ToggleSound");
        Assert.False(SoundManager.isSound);
        Assert.Equal("SoundOff", Find("ToggleSound").GetComponent<Image>().sprite.name);
        // After an engine-only reset the saved choice still shows SoundOff, and a second click
        // turns sound back on.
        Engine.Reset();
        Engine.Output = null;
        Start("wait 0.1");
        Assert.Equal("SoundOff", Find("ToggleSound").GetComponent<Image>().sprite.name);
        Run("click ToggleSound");
        Assert.True(SoundManager.isSound);
        Assert.Equal("SoundOn", Find("ToggleSound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void DebugButtonsMakeEveryTapScoreAndClearTheSavedData()
    {
        StartGame();
        // With GodMod, even the wrong tile scores and the run goes on in GamePlay.
        Run("click GodMod");
        Engine.Tap(WrongTile());
        Assert.Equal(1, ScoreManager.score);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        // ResetAll deletes the saved best score and also turns dontDie off.
        Run("click ResetAll");
        Assert.False(PlayerPrefs.HasKey(CONSTANT.KEY_HS));
        Assert.False(ClickListner.dontDie);
    }
}

/// <summary>House ads from their server and HouseAd's public calls; every popup.</summary>
public class HouseAdAndPopupTests : GameTest
{
    [Fact]
    public void HouseAdsComeFromTheServerAreKeptOnDiscAndTheFeaturedAdOpensAndCloses()
    {
        // The default proxy is saved so the finally block can put it back for later tests.
        var proxy = System.Net.Http.HttpClient.DefaultProxy;
        var root = System.IO.Path.Combine(Application.persistentDataPath, "Server");
        // Each file under the test's Resources folder is copied below Server, keeping its relative
        // path, as the files the local server hands out.
        foreach (var file in System.IO.Directory.GetFiles(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources"), "*.*", System.IO.SearchOption.AllDirectories))
        {
            // The base directory and "Resources" are cut off, leaving the separator: base +
            // "Resources/PreloadedHouseAd/x.png" becomes root + "/PreloadedHouseAd/x.png".
            var copy = root + file.Substring(System.AppContext.BaseDirectory.Length + "Resources".Length);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(copy));
            System.IO.File.Copy(file, copy);
        }
        using (var server = new HouseAdServer(root))
        {
            // Routing every HttpClient through the server as its proxy makes the game's remote
            // house-ad requests land on the copied files.
            System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:" + server.Port);
            try
            {
                // 121 seconds of frames give the downloads time; 3 house ads and 2 featured are
                // expected, the first loaded from remote.
                Start("click Share", "wait 121");
                Assert.True(HouseAd.isReady);
                Assert.Equal(3, HouseAd.GetTotalPerfectHouseAd());
                Assert.Equal(2, HouseAd.GetTotalPerfectFeaturedAd());
                Assert.True(HouseAd.GetPerfectHouseAd(0).loadedFromRemote);
                Assert.Equal("https://play.google.com/store/apps/details?id=com.example.colorjump", HouseAd.GetPerfectHouseAd(0).GetPlatformBasedUrl());
                // Downloaded images are expected to be kept on disc under the data path.
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "Msi/HouseAd/HouseAd/DownloadedImages/com.example.stacker_featured.png")));
                HouseAd.ShowFeaturedAdUi();
                Run("wait 0.1");
                Assert.True(FeaturedAdUi.isOpen);
                Assert.NotNull(Find("FeaturedAd"));
                // Escape closes the featured ad UI and removes its object.
                Run("key escape");
                Assert.False(FeaturedAdUi.isOpen);
                Assert.Null(Find("FeaturedAd"));
                Run("click MoreGames", "wait 1", "click MoreGameItem(Clone)");
                Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.colorjump"));

                // One ad's image is deleted from both server and disc before Relaunch, which keeps
                // the saved data.
                System.IO.File.Delete(System.IO.Path.Combine(root, "PreloadedHouseAd/com.example.stacker.png"));
                System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "Msi/HouseAd/HouseAd/DownloadedImages/com.example.stacker.png"));
                Relaunch();
                Start("wait 121");
                Assert.True(HouseAd.isReady);
                // Without that image 2 house ads and 1 featured remain, with no null gaps, and the
                // second ad now comes from disc.
                Assert.Equal(2, HouseAd.GetTotalPerfectHouseAd());
                Assert.Equal(1, HouseAd.GetTotalPerfectFeaturedAd());
                Assert.DoesNotContain(null, HouseAd.allPerfectFeaturedAd);
                Assert.True(HouseAd.GetPerfectHouseAd(1).loadedFromDisc);
            }
            finally { System.Net.Http.HttpClient.DefaultProxy = proxy; }
        }
    }

    [Fact]
    public void EveryPopupOpensWithItsButtonsAndClosesWithItsAction()
    {
        Start("wait 1");
        // The progress bar is shown and hidden first; the popup canvas must be gone afterwards.
        Notification.Notify.ShowProgressBar(shown => { });
        Run("wait 0.5");
        Notification.Notify.HideProgressBar();
        Run("wait 0.5");
        Assert.Null(Find("PopUpCanvas"));
        // Opening DOING_GREAT while REVIVAL is open is expected to leave no RevivalImage.
        Notification.Notify.OpenPopUp("title", "text", Notification.TYPE.REVIVAL);
        Notification.Notify.OpenPopUp("title", "text", Notification.TYPE.DOING_GREAT);
        Assert.Null(Find("RevivalImage"));
        // Each case names the popup type, the buttons it shows and the button pressed.
        var cases = new[]
        {
            (Notification.TYPE.SUCCESS, "Ok", "Ok"),
            (Notification.TYPE.ERROR, "Ok", "Ok"),
            (Notification.TYPE.RATE, "Yes No", "Yes"),
            (Notification.TYPE.DOING_GREAT, "Yes No", "Yes"),
            (Notification.TYPE.EXIT, "Yes No", "No"),
            (Notification.TYPE.REVIVAL, "Yes No", "No"),
        };
        foreach (var (type, shown, pressed) in cases)
        {
            Notification.Notify.OpenPopUp("title", "text", type);
            Run("wait 0.5");
            Assert.True(PopUpShows(type));
            foreach (var button in new[] { "Yes", "No", "Ok" })
                Assert.Equal(shown.Contains(button), Find(button) != null);
            Run("click " + pressed, "wait 0.5");
            // Yes on DOING_GREAT tries the Facebook score share, which fails here and opens an
            // ERROR popup that has to be dismissed.
            if (type == Notification.TYPE.DOING_GREAT)
            {
                Assert.True(PopUpShows(Notification.TYPE.ERROR));
                Run("click Ok", "wait 0.5");
            }
            Assert.False(Notification.Notify.isOpened);
        }
        // RATE's Yes opened the store, and EXIT's No did not request a quit.
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.thecyravan.drumheads"));
        Assert.True(Logged("FB.ShareScore"));
        Assert.False(Engine.QuitRequested);
        // REVIVAL's No started a scene load, so two seconds pass before the next popup.
        Assert.True(Navigation.Instance.isInLoading);
        Run("wait 2");
        // Ok on ERROR_REVIVAL is expected to start a load too.
        Notification.Notify.OpenPopUp("title", "text", Notification.TYPE.ERROR_REVIVAL);
        Run("wait 0.5", "click Ok", "wait 0.5");
        Assert.True(Navigation.Instance.isInLoading);
        Run("wait 2");
        // A REVIVAL popup that is left alone closes by itself within 5.5 seconds.
        Notification.Notify.OpenPopUp("title", "text", Notification.TYPE.REVIVAL);
        Run("wait 5.5");
        Assert.False(Notification.Notify.isOpened);
    }
}
