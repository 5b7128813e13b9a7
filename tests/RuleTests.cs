/*
 * Checks the rules under the journeys in JobTests, often by calling the scripts' statics directly
 * rather than clicking: how a run ends, the bonus tile, tutorial recording, when AdExpert offers
 * revivals and interstitials, difficulty bands and colour order, offer and rating timing, and text
 * and data helpers. Each class inherits GameTest's fresh state, so the Stat, PlayerPrefs and
 * AdManager calls made before Start decide what the scene finds. AdExpertTests fakes play time by
 * setting GlobalData.isInGamePlay around a wait, and ends a run by setting the score and asking
 * AdExpert directly.
 */
using System;
using System.Linq;
using com.thecyravan.services.AdManager;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class GameOverTests : GameTest
{
    [Fact]
    public void WrongTileShakesTheCameraBlinksTheBordersRecordsTheRunAndGoesHome()
    {
        StartGame();
        // A first correct tap, then the wrong tile: invalidClick is set and the rows stop at speed
        // 0.
        Run("tap target");
        Engine.Tap(WrongTile());
        Assert.True(ClickListner.invalidClick);
        Assert.Equal(0, TilesManager.speed);
        // Taps after the mistake score nothing, so the score stays 1.
        Run("tap target");
        Assert.Equal(1, ScoreManager.score);
        bool shaken = false, blinked = false;
        var border = UnityEngine.Object.FindObjectsOfType<BorderColorManager>().First();
        // Shake and blink happen only during the frames before home loads, so each frame's state
        // is sampled inside the condition and OR-ed in.
        WaitFor(() =>
        {
            shaken |= Camera.main.transform.position.x != 0;
            blinked |= border.spLeft.color == ColorBank.Instance.blipColors[border.targetColor];
            return Application.loadedLevel == 0;
        });
        Assert.True(shaken);
        Assert.True(blinked);
        Assert.Equal("1", Stat.GetTotalGamePlayed());
        // The lost run is recorded as one game with a last score of 1.
        Assert.Equal(1, ScoreManager.GetLastScore());
    }

    [Fact]
    public void BonusTileScoresEveryRowOnScreenAndRingsTwice()
    {
        StartGame();
        Run("click GodMod");
        // A bonus tile is a ClickListner whose cell.y equals bonusTilesIdentifier and whose y lies
        // between -4 and 4.
        Func<ClickListner> bonus = () => UnityEngine.Object.FindObjectsOfType<ClickListner>()
            .FirstOrDefault(c => c.cell.y == TilesManager.bonusTilesIdentifier && c.transform.position.y < 4 && c.transform.position.y > -4);
        // At least two active rows are awaited, for up to 120 seconds, so a bonus gain differs
        // from a normal tap's.
        WaitFor(() => bonus() != null && ScreenManager.Instance.totalActiveRowInScreen > 1, 120);
        int rows = ScreenManager.Instance.totalActiveRowInScreen, score = ScoreManager.score;
        Engine.Tap(bonus().gameObject);
        // The bonus scores one point per active row, e.g. 3 rows on a score of 10 give 13, and
        // clears every one of them.
        Assert.Equal(score + rows, ScoreManager.score);
        Assert.Equal(0, ScreenManager.Instance.totalActiveRowInScreen);
        Run("wait 0.5");
        // Half a second later bonus2 has grown past half its size.
        Assert.True(BonusManager.Instance.bonus2.transform.localScale.x > 0.5f);
        Assert.True(BonusManager.Instance.img[1].color.a < 10);
    }

    [Fact]
    public void TutorialRunIsNotRecordedAndThePlayAfterItIsAGame()
    {
        // Without Stat.IsFirstTime the first Play is the tutorial; losing it records no game, and
        // the next Play is a normal run.
        Start("click Play", "wait 1");
        Assert.True(Tutorial.isInTutorial);
        Engine.Tap(WrongTile());
        WaitFor(() => Application.loadedLevel == 0);
        Assert.Equal("0", Stat.GetTotalGamePlayed());
        Run("wait 0.1", "click Play", "wait 1");
        Assert.False(Tutorial.isInTutorial);
    }
}

public class AdExpertTests : GameTest
{
    /// <summary>
    /// Ends a run for the ad decision: sets the score, asks AdExpert, then runs a few frames.
    /// </summary>
    static void GameOver(int score)
    {
        ScoreManager.score = score;
        AdExpert.instance.ShowFullScreenAdIfAppropriate();
        Run("wait 0.1");
    }

    /// <summary>
    /// Counts as play time only the waited frames, while isInGamePlay is true.
    /// </summary>
    static void Play(float seconds)
    {
        GlobalData.isInGamePlay = true;
        Run("wait " + seconds);
        GlobalData.isInGamePlay = false;
    }

    [Fact]
    public void NoAdBeforeSeventySecondsOfPlayThenTheExpertRevival()
    {
        PlayerPrefs.SetInt(CONSTANT.KEY_HS, 90);
        Start("wait 0.1");
        // 69 seconds is short of 70, so no popup opens, the run goes straight to loading and
        // keyFirstAd stays 0.
        Play(69);
        GameOver(80);
        Assert.False(Notification.Notify.isOpened);
        Assert.True(Navigation.Instance.isInLoading);
        Assert.Equal(0, PlayerPrefs.GetInt("keyFirstAd"));
        Run("wait 2");
        // Two more seconds make 71 in total: keyFirstAd becomes 1 with no popup yet, and the next
        // game over shows the revival.
        Play(2);
        GameOver(71);
        Assert.Equal(1, PlayerPrefs.GetInt("keyFirstAd"));
        Assert.False(Notification.Notify.isOpened);
        Run("wait 2");
        GameOver(72);
        Assert.True(PopUpShows(Notification.TYPE.REVIVAL));
        Run("click No", "wait 2");
        // While alreadyInRevival is set no popup opens, and the game over clears the flag.
        AdExpert.alreadyInRevival = true;
        GameOver(90);
        Assert.False(Notification.Notify.isOpened);
        Assert.False(AdExpert.alreadyInRevival);
    }

    [Fact]
    public void PeriodicRevivalThenInterstitialAtHomeAndNoneWithAdsRemoved()
    {
        PlayerPrefs.SetInt("keyFirstAd", 1);
        PlayerPrefs.SetInt(CONSTANT.KEY_HS, 200);
        // keyFirstAd 1 skips the first-ad step, and interstitials start out unavailable.
        AdManager.SetAvailable(AdType.Interstitial, false);
        Start("wait 0.1");
        Play(61);
        // After 61 seconds of play, a score of 49 leaves no periodic revival pending but 50 makes
        // one pending, and ResumeRun then shows at home.
        GameOver(49);
        Assert.False(AdExpert.IsPeriodicVideoRevivalPending);
        Run("wait 2");
        GameOver(50);
        Assert.True(AdExpert.IsPeriodicVideoRevivalPending);
        Run("wait 2");
        Assert.NotNull(Find("ResumeRun"));
        // With interstitials available again, a score of 10 makes one pending; reaching home shows
        // it and clears the flag.
        AdManager.SetAvailable(AdType.Interstitial, true);
        GameOver(10);
        Assert.True(AdExpert.IsInterstitialAdPending);
        Run("wait 2");
        Assert.True(Logged("AdManager.Show Interstitial"));
        Assert.False(AdExpert.IsInterstitialAdPending);
        Play(61);
        // Once REMOVE_AD is owned nothing is pending or shown even after 61 more seconds, and the
        // banner is hidden.
        IStore.MarkPurchased(IStoreIDS.REMOVE_AD);
        GameOver(150);
        Assert.False(AdExpert.IsInterstitialAdPending);
        Assert.False(Notification.Notify.isOpened);
        Run("wait 2");
        Assert.Null(Find("RemoveAd"));
        Assert.True(Logged("AdManager.HideBannerAd"));
        Assert.True(Logged("AdManager.RemoveAd True"));
    }
}

public class DifficultyAndColourTests : GameTest
{
    [Fact]
    public void ChunkAndSpeedFollowTheBestScoreBandAndTheRowsMade()
    {
        Start("wait 0.1");
        // A bare DifficultyManager on a new object lets the test call GenerateRow and the chunk
        // choice directly.
        var difficulty = new GameObject("Difficulty").AddComponent<DifficultyManager>();
        Run("wait 0.1");
        // Each band is best score, rows to add, expected speed times 140, allowed chunks; rows add
        // up across bands on the same object, e.g. 0 + 25 + 10 = 35 by the third.
        var bands = new[]
        {
            (0, 0, 650, new[] { 10, 9, 7, 6 }),
            (0, 25, 700, new[] { 10, 9, 7, 5 }),
            (75, 10, 790, new[] { 7, 6, 3, 2, 1 }),
            (1000, 0, 1100, new[] { 10, 9, 8, 7, 6, 5, 4, 1 }),
        };
        foreach (var (best, rows, band, chunks) in bands)
        {
            PlayerPrefs.SetInt(CONSTANT.KEY_HS, best);
            for (int i = 0; i < rows; i++) difficulty.GenerateRow();
            // Twenty draws check that the random choice stays inside the allowed set.
            for (int i = 0; i < 20; i++) Assert.Contains(difficulty.DecideWhichChunckToGenerate(), chunks);
            Run("wait 10.1");
            // After 10.1 seconds the speed matches the band over 140 to three decimals, e.g. 650 /
            // 140 ≈ 4.643.
            Assert.Equal(band / 140f, TilesManager.speed, 3);
        }
    }

    [Fact]
    public void EachRowHasOneTargetTileBonusTilesStayOutOfTheQueueAndChunksMoveTheColourOn()
    {
        StartGame();
        var colours = ColorManager.Instance;
        // No row reserved in the colour grid holds the bonus identifier.
        Assert.All(colours.reserveColorInGrid, row => Assert.DoesNotContain(TilesManager.bonusTilesIdentifier, row));
        // Each row must have exactly one tile whose cell.y equals its targetColor; the row's
        // colour is read from its first tile.
        var targets = ReferenceHolder.Instance.rows.Select(row =>
        {
            var tiles = row.GetComponent<RowCache>().clickListner;
            Assert.Single(tiles, t => t.cell.y == t.targetColor);
            return tiles[0].targetColor;
        }).ToArray();
        // Each next row keeps the colour or moves one on modulo 5, e.g. 4 then 4 or 0; first and
        // last differing shows a move happened.
        for (int i = 1; i < targets.Length; i++) Assert.Contains(targets[i], new[] { targets[i - 1], (targets[i - 1] + 1) % 5 });
        Assert.NotEqual(targets.First(), targets.Last());
    }
}

public class OfferAndRateTests : GameTest
{
    [Fact]
    public void FreeOfferWaitsForThreeGamesAndTheDailyGiftForSixHours()
    {
        // One game is short of the three the free offer needs, yet the daily time is already
        // stored.
        Stat.RecordGame(1, 10);
        Start("wait 0.1");
        Assert.Null(Find("FreeOffer"));
        Assert.NotEqual("", PlayerPrefs.GetString("DAILY_OFFER_TIME"));
        var earlier = DateTime.Now.AddHours(-5);
        // The time is stored as year_month_day_hour_minute_second; five hours back the gift is not
        // due, seven hours back it is DAILY.
        PlayerPrefs.SetString("DAILY_OFFER_TIME", earlier.Year + "_" + earlier.Month + "_" + earlier.Day + "_" + earlier.Hour + "_" + earlier.Minute + "_" + earlier.Second);
        Run("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.Null(Find("FreeOffer"));
        earlier = earlier.AddHours(-2);
        PlayerPrefs.SetString("DAILY_OFFER_TIME", earlier.Year + "_" + earlier.Month + "_" + earlier.Day + "_" + earlier.Hour + "_" + earlier.Minute + "_" + earlier.Second);
        Run("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.Equal(IncentiveService.OFFERS.DAILY, IncentiveService.Instance.CURRENT_OFFER);
        // The daily gift adds 25 coins, and the offer is gone on the next visit home.
        Run("click FreeOffer");
        Assert.Equal(25, IStore.GetBalance("vc"));
        Run("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.Null(Find("FreeOffer"));
    }

    [Fact]
    public void RateAsksOnlyFromTheThirtiethGame()
    {
        // 29 games are not enough, the 30th makes it review time, and Rate() ends it.
        for (int i = 0; i < 29; i++) Stat.RecordGame(1, 10);
        Assert.False(RateApp.IsReviewTime());
        Stat.RecordGame(1, 10);
        Assert.True(RateApp.IsReviewTime());
        RateApp.Rate();
        Assert.False(RateApp.IsReviewTime());
    }

    [Fact]
    public void BestScoreIsCelebratedFromTheSecondBestOnAndOnceAScore()
    {
        // Equal last and best of 5 at start are not celebrated; raising both to 8 is, once, with
        // badge, ribbon and particles.
        PlayerPrefs.SetInt(CONSTANT.KEY_HS, 5);
        PlayerPrefs.SetInt("lastScore", 5);
        Start("wait 0.1");
        Func<bool> celebrating = () => Find("BestScoreBadge") != null;
        Run("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.False(celebrating());
        PlayerPrefs.SetInt(CONSTANT.KEY_HS, 8);
        PlayerPrefs.SetInt("lastScore", 8);
        Run("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.True(celebrating());
        Assert.NotNull(Find("BestScoreRibbon"));
        Assert.True(Find("BestScoreParticles").GetComponent<ParticleSystem>().isPlaying);
        Run("click Statistics", "wait 1", "click Back", "wait 1");
        Assert.False(celebrating());
    }
}

public class TextAndDataTests : GameTest
{
    [Fact]
    public void ShareReplacesTheHundredWithTheBestScoreOrSaysDownloadAtZero()
    {
        // With no best score saved, the share text offers the download instead.
        Start("click Share");
        Assert.True(Logged("Share: My score | Download this amazing game"));
        // The text from index 2, up to 3 characters, gives way to the value: "a 100 b" becomes "a
        // 42 b", and "x 10", with only two left, becomes "x 7".
        Assert.Equal("a 42 b", Permission.Instance.Replace100("a 100 b", 2, 3, "42"));
        Assert.Equal("x 7", Permission.Instance.Replace100("x 10", 2, 3, "7"));
    }

    [Fact]
    public void StatAveragesAndFormatsTimeAndOffersTheTutorialOnce()
    {
        // With no games the average is "0"; games of 2 and 3 give 2.5, and 3000 + 725 = 3725
        // seconds show as 1:02:05.
        Assert.Equal("0", Stat.GetAVG());
        Stat.RecordGame(2, 3000);
        Stat.RecordGame(3, 725);
        Assert.Equal("2.5", Stat.GetAVG());
        Assert.Equal("1:02:05", Stat.GetTimeSpent());
        // IsFirstTime is true only on its first call.
        Assert.True(Stat.IsFirstTime());
        Assert.False(Stat.IsFirstTime());
    }

    [Fact]
    public void LocalizeFallsBackToTheKeyAndNamesMembers()
    {
        // GetMemberName takes the name from the lambda; an unknown key comes back as the key
        // itself.
        Assert.Equal("quit_game", Localize.GetMemberName(() => Messages.quit_game));
        Assert.Equal("Do you want to quit the game?", Localize.Instance.GetTextValue("quit_game"));
        Assert.Equal("no_such_key", Localize.Instance.GetTextValue("no_such_key"));
        Localize.Instance.ChangeLanguage("Spanish");
        Assert.Equal("Spanish", Localize.currentLanguage);
        Assert.Equal("¿Quieres salir del juego?", Localize.Instance.GetTextValue("quit_game"));
    }

    [Fact]
    public void HouseAdListIsReadByPositionAndTheFeaturedAdAvoidsTheLastOne()
    {
        Start("wait 0.1");
        // The preloaded list is read by index: 3 ads, 2 featured, the third not featured.
        var node = JSON.Parse(((TextAsset)Resources.Load("PreloadedJson/housead")).text);
        Assert.Equal(3, HouseAd.GetTotalHouseAd(node));
        Assert.Equal(2, HouseAd.GetTotalFeaturedAd(node));
        Assert.Equal("com.example.stacker", HouseAd.GetBuildId(node, 1));
        Assert.False(HouseAd.IsFeatured(node, 2));
        Assert.Equal(1700000003, HouseAd.GetUpdateEpoch(node, 2));
        Assert.Equal(3, HouseAd.totalPerfectPreloadedHouseAd);
        var featured = HouseAd.allPerfectPreloadedFeaturedAd;
        Assert.Equal(2, featured.Length);
        HouseAdInfo last, next;
        // Seven draws from two featured ads never repeat the previous one, so they alternate; an
        // empty array gives false.
        Assert.True(HouseAd.GetRandomFeaturedAd(featured, out last));
        for (int i = 0; i < 6; i++)
        {
            Assert.True(HouseAd.GetRandomFeaturedAd(featured, out next));
            Assert.NotSame(last, next);
            last = next;
        }
        Assert.False(HouseAd.GetRandomFeaturedAd(new HouseAdInfo[0], out next));
    }
}
