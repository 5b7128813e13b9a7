// Stand-ins for the ad service (AdManager), the analytics service, the billing plug-in (IStore),
// Facebook (FBActionHandler), Google Play Games, the device's permission prompt (Akk.NextMon),
// its native dialog (TheNextFlow) and its share sheet (ShareService). None of them reaches a
// service: they log what they are asked and answer as this README says.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Ad service's video kinds.</summary>
public enum VideoType { REVIVAL_OFFER }

namespace com.thecyravan.services.AdManager
{
    public enum AdType { Interstitial, RewardVideo }
    public enum FullScreenAdType { NONE, INTERSTITIAL, REVIVAL }

    /// <summary>A reward video and an interstitial are ready whenever asked, unless a test's own call makes one unavailable.</summary>
    public static class AdManager
    {
        static HashSet<AdType> unavailable = new HashSet<AdType>();

        public static void SetAvailable(AdType type, bool isAvailable)
        {
            if (isAvailable) unavailable.Remove(type); else unavailable.Add(type);
        }

        public static bool IsAvailableRewardVideo() { return !unavailable.Contains(AdType.RewardVideo); }
        public static bool IsAvailableInterstitial() { return !unavailable.Contains(AdType.Interstitial); }
        public static void Show(AdType type, VideoType video = VideoType.REVIVAL_OFFER) { Debug.Log("AdManager.Show " + type + (type == AdType.RewardVideo ? " " + video : "")); }
        public static void HideBannerAd() { Debug.Log("AdManager.HideBannerAd"); }
        public static void RemoveAd(bool removed) { Debug.Log("AdManager.RemoveAd " + removed); }
    }
}

namespace com.thecyravan.services.Analytics
{
    public static class AnalyticsService
    {
        public static void Report(string eventName) { Debug.Log("Analytics " + eventName); }
    }
}

/// <summary>
/// Billing, and the wallet of the game's own coins ("vc", kept in PlayerPrefs). An item that the
/// store's setup gives every player is owned from the start. An item of the coin catalogue is
/// bought for real with its price in coins and recorded in PlayerPrefs; every other id is billing,
/// which answers unpaid and records nothing, as does Restore.
/// </summary>
public static class IStore
{
    const string COINS = "vc";
    static Dictionary<string, int> coinPrices = new Dictionary<string, int>();
    static HashSet<string> ownedFromStart = new HashSet<string>();

    /// <summary>The store's setup: an item sold for that many coins.</summary>
    public static void SetCoinPrice(string id, int price) { coinPrices[id] = price; }

    /// <summary>The store's setup: an item that every player owns from the start.</summary>
    public static void SetOwnedFromStart(string id) { ownedFromStart.Add(id); }

    /// <summary>Only a test's own call marks a billing id bought.</summary>
    public static void MarkPurchased(string id) { Record(id); }

    static void Record(string id) { PlayerPrefs.SetInt("IStore.purchased." + id, 1); }

    public static bool IsPurchased(string id) { return ownedFromStart.Contains(id) || PlayerPrefs.GetInt("IStore.purchased." + id) == 1; }

    public static void Buy(string id)
    {
        int price;
        if (!coinPrices.TryGetValue(id, out price) || GetBalance(COINS) < price) { Debug.Log("IStore.Buy " + id + ": unpaid"); return; }
        Give(COINS, -price);
        Record(id);
        Debug.Log("IStore.Buy " + id + ": " + price + " " + COINS + " taken");
    }

    public static void Restore() { Debug.Log("IStore.Restore: nothing to restore"); }
    public static void Give(string currency, int amount) { PlayerPrefs.SetInt("IStore." + currency, GetBalance(currency) + amount); }
    public static int GetBalance(string currency) { return PlayerPrefs.GetInt("IStore." + currency); }
}

public enum FB_EVENTS
{
    LOGIN_SUCCESS, LOGIN_FAILED, LOGOUT, GIFT_SEND_SUCCESS, GIFT_SEND_FAILED, CHALLENGE_SUCCESS, CHALLENGE_FAILED,
    FRIEND_SCORE_SUCCESS, FRIEND_SCORE_FAILED, FRIEND_LIST_SUCCESS, FRIEND_LIST_FAILED, SCORE_SEND_SUCCESS,
    SCORE_SEND_FAILED, CONNECTION_FAILURE, SHARE_FAILED, INVITE_FAILED, GIFT_RECEIVE_SUCCESS
}

/// <summary>Facebook sign-in is not there: never logged in, and login and share fail.</summary>
public class FBActionHandler
{
    public static readonly FBActionHandler Instance = new FBActionHandler();
    public static event Action<FB_EVENTS> fbEventHandler;

    public bool IsLoggedIn { get { return false; } }

    static void Raise(FB_EVENTS e)
    {
        if (fbEventHandler != null) fbEventHandler(e);
    }

    public void FBLogin() { Debug.Log("FB.Login: not logged in"); Raise(FB_EVENTS.LOGIN_FAILED); }
    public void ShareScoreOnFB(int score) { Debug.Log("FB.ShareScore " + score + ": not logged in"); Raise(FB_EVENTS.SHARE_FAILED); }
    public void ShowFriendListUI(bool show) { Debug.Log("FB.ShowFriendListUI " + show); }
    public void LoadScore() { Debug.Log("FB.LoadScore"); }
    public void GetRequests() { Debug.Log("FB.GetRequests"); }
    public void RepositionFriendList() { Debug.Log("FB.RepositionFriendList"); }
    public void UpdateScoreLocalization() { Debug.Log("FB.UpdateScoreLocalization"); }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public static void Activate() { Debug.Log("PlayGamesPlatform.Activate"); }
        public void SignOut() { Debug.Log("PlayGamesPlatform.SignOut"); }
    }
}

namespace Akk.NextMon
{
    public static class AndroidPermission
    {
        public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
    }

    /// <summary>The device's permission prompt, answered as a player who allows: the grant is kept in PlayerPrefs, as a phone keeps it.</summary>
    public static class NativeActivity
    {
        public delegate void Permission(string permission);
        public static event Permission OnPermissionGranted;
        public static event Permission OnPermissionDeniedOnce;
        public static event Permission OnPermissionDeniedForever;

        public static bool IsPermitted(string permission) { return PlayerPrefs.GetInt("NativeActivity.granted." + permission) == 1; }

        public static void RequestPremission(string permission)
        {
            Debug.Log("Permission asked: " + permission + ": allowed");
            PlayerPrefs.SetInt("NativeActivity.granted." + permission, 1);
            if (OnPermissionGranted != null) OnPermissionGranted(permission);
        }
    }
}

namespace TheNextFlow.UnityPlugins
{
    /// <summary>The device dialog: logs its texts and answers with the second button.</summary>
    public static class MobileNativePopups
    {
        public static void OpenAlertDialog(string title, string message, string accept, string cancel, Action onAccept, Action onCancel)
        {
            Debug.Log("Dialog: " + title + " | " + message + " [" + accept + "] [" + cancel + "] -> " + cancel);
            onCancel();
        }
    }
}

/// <summary>The device's share sheet: logs what it is given.</summary>
public class ShareService
{
    public static readonly ShareService instance = new ShareService();
    public void Share(string title, string message) { Debug.Log("Share: " + title + " | " + message); }
}
