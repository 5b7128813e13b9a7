/*
 * Holds the click handlers that UI buttons call. Most of them play a click sound first and then do
 * one thing: load a scene through Navigation, open a platform social or store screen, toggle a
 * panel, or show an ad when the ad service reports one ready. Two static helpers switch the whole
 * EventSystem on or off to block UI input. A few handlers set shared static flags (tutorial,
 * gameplay, no-death) that other classes read.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Buttons : MonoBehaviour {

    /// <summary>
    /// Disabling the current EventSystem stops it from sending any UI input until EnableAllInputs
    /// turns it back on.
    /// </summary>
    static public void EnableAllInputs() {
        EventSystem.current.enabled = true;
    }

    static public void DisableAllInputs() {
        EventSystem.current.enabled = false;
    }

    public void Achievement() {
        Debug.Log("Achievement");
        SocialService.instance.ShowAchievementsUI();
    }

    public void Back() {
        ButtonSound();
        Navigation.Instance.Back();
    }

    /// <summary>
    /// Stops the background track before playing the fourth clip of the button array, so every
    /// handler that calls this also silences the background sound.
    /// </summary>
    public void ButtonSound() {
        SoundManager.Instance.bgSound.Stop();
        SoundManager.Instance.PlaySound(SoundManager.Instance.button[3]);
    }

    public void ConnectFB() {
        ButtonSound();
        FBActionHandler.Instance.FBLogin();
    }
    public void CancelTutorial()
    {
        // Both the gameplay and tutorial flags are cleared before going home, so the home scene
        // does not start in tutorial or gameplay mode.
        ButtonSound();
        GlobalData.isInGamePlay = false;
        Tutorial.isInTutorial = false;
        Navigation.Instance.LoadLevel(Navigation.LEVEL.HOME);
    }

    public void FortuneWheel() {
        // Every press grants 100 of the "vc" currency through IStore before the fortune wheel
        // scene loads.
        IStore.Give("vc", 100);
        Navigation.Instance.LoadLevel(Navigation.LEVEL.FORTUNEWHEEL);
    }
    public void FreeGift() {
        
    }

    public void Facebook() {
        ButtonSound();

        // Flips the Facebook options object's active state on each press: a visible panel is
        // hidden and a hidden one is shown.
        IncentiveService.Instance.fbOption.SetActive(!IncentiveService.Instance.fbOption.activeSelf);
    }

    public void Help() {
        ButtonSound();
        // The tutorial flag is set on both Tutorial and GlobalData before gameplay loads; Play
        // reuses this path for first-time players.
        Tutorial.isInTutorial = true;
        GlobalData.isInTutorial = true;
        Navigation.Instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
    }

    public void Invite() {
        ButtonSound();
    }

    public void Language() {
        ButtonSound();
        Navigation.Instance.LoadLevel(Navigation.LEVEL.LANGUAGE);
    }

    public void Leaderboard() {
        SocialService.instance.ShowLeaderboardUI();
    }

    public void Like() {
        ButtonSound();
    }

    public void MoreGames() {
        ButtonSound();
        Navigation.Instance.LoadLevel(Navigation.LEVEL.MORE);
    }

    public void MoreMenuItemsShow() {
        ButtonSound();

        // The static open flag stops an open menu from being opened again, and nothing happens if
        // no slider instance exists in the scene.
        if (MoreMenuSlider.instance != null && !MoreMenuSlider.isMoreMenuOpen)
            MoreMenuSlider.instance.ShowMoreMenu();
    }

    public void MoreMenuItemsHide() {
        ButtonSound();

        if (MoreMenuSlider.instance != null && MoreMenuSlider.isMoreMenuOpen)
            MoreMenuSlider.instance.HideMoreMenu();
    }

    public void PurchasePage() {
        ButtonSound();
        Navigation.Instance.LoadLevel(Navigation.LEVEL.PURCHASE);
    }

    public void Play() {
        ButtonSound();
        // First-time players go through Help so that gameplay starts in tutorial mode; Help calls
        // ButtonSound again.
        if(Stat.IsFirstTime())
            Help();
        else
            Navigation.Instance.LoadLevel(Navigation.LEVEL.GAMEPLAY);
    }

    public void PlaySound() {
        
        SoundManager.Instance.PlaySound(SoundManager.Instance.button[0]);
    }

    public void Rate() {
        
        RateApp.Rate();
    }

    public void RemoveAd() {
        ButtonSound();
        com.thecyravan.services.Analytics.AnalyticsService.Report("Ad_Remove_Purchased");
        IStore.Buy(".removead");
    }

    public void RestorePurchase() {
        ButtonSound();
        IStore.Restore();
    }

    public void Share() {
        Debug.Log("share");
       
        Permission.Instance.AskWritePermission();
    }

    public void ShareOnFacebook()
    {
        FBActionHandler.Instance.ShareScoreOnFB(ScoreManager.highScore);
    }

    public void Statistics() {
        ButtonSound();
        Navigation.Instance.LoadLevel(Navigation.LEVEL.STAT);
    }

    public void ToggleSound() {
        // The callback gets the new sound state. When sound is on it plays the plain click clip
        // and shows the on sprite. When it is off it only swaps in the off sprite.
        SoundManager.Instance.ToggleSound(isSound => {
            if(isSound) {
                SoundManager.Instance.PlaySound(SoundManager.Instance.button[0]);
                ContextMenu.Instance.UISound.sprite = SoundManager.Instance.soundOnSprite;
            } else {
                
                ContextMenu.Instance.UISound.sprite = SoundManager.Instance.soundOffSprite;
            }
        });
        // Runs after the toggle request, so the background track is stopped whichever state was
        // chosen.
        ButtonSound();
    }

    public void UnloackCharacter() {
        ButtonSound();
        IncentiveService.Instance.UnlockCharacter();
    }

    public void WatchAd() {
        ButtonSound();
        
        
    }

    public void ShowInterstitialAd() {
        Debug.Log("Drumheads-- ShowInterstitialAd " + AdExpert.instance.IsInterstitialAvailable());
        // Checking availability first means a press does nothing when no interstitial is loaded.
        if (AdExpert.instance.IsInterstitialAvailable()) {
            AdExpert.instance.ShowInterstitialAd();
        }
    }

    public void Video() {
        Debug.Log("Drumheads-- ShowRevivalAd " + AdExpert.instance.IsVideoAvailable());
        if (AdExpert.instance.IsVideoAvailable()) {
            // The video is requested as a revival offer, and only when the ad service reports one
            // available.
            AdExpert.instance.ShowVideoAd(VideoType.REVIVAL_OFFER);
        }
    }

    public void ShowIncentiveAd() {
        Debug.Log("Drumheads-- ShowIncentiveAd");
    }

    public void ResetAll() {
        // Deletes every PlayerPrefs key in the app, including keys saved by other classes, and
        // turns the no-death flag back off.
        PlayerPrefs.DeleteAll();
        ClickListner.dontDie = false;
    }

    public void GodMod() {
        // Sets the static flag on ClickListner; ResetAll clears it again.
        ClickListner.dontDie = true;
    }

    public void Test() {
        Debug.Log("Clicked");
    }
}
