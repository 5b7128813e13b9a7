/*
 * Runs one shared modal popup and a loading progress bar on a single canvas, reachable through the
 * static Notify. OpenPopUp stores the popup kind in CURRENT_ACTION and picks the visible buttons,
 * labels and icon. Submit later reads that kind to decide what confirming does, and every
 * follow-up waits until the closing coroutine reports back. isOpened links the two paths so that
 * hiding the bar leaves the canvas up while a popup is open, and isClicked blocks repeat submits
 * until a close finishes.
 */
using Assets.Scripts.LowLevel;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Notification : TimeScaleIndependentUpdate
{

    #region FIELDS

    /// <summary>
    /// Set by the first Awake only; later instances never replace it, so every caller reaches
    /// whichever instance woke first.
    /// </summary>
    public static Notification Notify;
    public GameObject canvas;
    /// <summary>
    /// Kind of the popup currently shown, written by OpenPopUp and read by Submit and the
    /// parameterless ClosePopUp to pick the follow-up action.
    /// </summary>
    public TYPE CURRENT_ACTION;
    public Image NotificationPanel;
    public Text UIPopUpTitle;
    public Text UIPopUpDescription;
    public GameObject UIParentPopUp;
    public GameObject UIRateImage;
    public GameObject UIRevivalImage;
    public GameObject UISuccessImage;
    public GameObject UIErrorImage;
    public GameObject UIWowImage;
    public GameObject UIPAUSEImage;
    /// <summary>
    /// Indexes 0 and 1 form the two-button layout and index 2 the single-button layout, so both
    /// arrays need at least three entries. buttonTexts is indexed the same way.
    /// </summary>
    public GameObject[] buttons;
    public Text[] buttonTexts;


    public GameObject UIParentProgressBar;
    public GameObject UIProgressBarLoading;
    public Image UIProgressBarPanel;

    /// <summary>
    /// Set by Submit and cleared only inside close callbacks, so taps made during the closing
    /// animation are ignored.
    /// </summary>
    bool isClicked;
    /// <summary>
    /// True from OpenPopUp until ClosingPopUp finishes; HidingProgressBar checks it before turning
    /// off the shared canvas.
    /// </summary>
    public bool isOpened;
    bool rivivalTaken;

    #endregion


    #region REGION UNITY FUNCTIONS

    private void Awake()
    {
        if (Notify == null)
        {
            Notify = this;
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    #endregion

    #region REGION CUSTOM FUNCTIONS

    
    /// <summary>
    /// Calls isShowing(true) after both zoom steps of ShowingProgressBar. The delegate is invoked
    /// without a check, so passing null throws inside the coroutine.
    /// </summary>
    public void ShowProgressBar(Action<bool> isShowing)
    {
        StartCoroutine(ShowingProgressBar(isShown =>
        {
            isShowing(isShown);
        }));
    }

    public void HideProgressBar()
    {
        StartCoroutine(HidingProgressBar());
    }

    /// <summary>
    /// Moves only the alpha from its current value toward aValue, keeping RGB, and advances t by
    /// TimeScaleIndependentUpdate.deltaTime / duration each frame.
    /// </summary>
    public IEnumerator FadeTo(Image image, float aValue, float duration)
    {
        float alpha = image.color.a;

        // Example: duration 0.2 with a delta of 0.05 gives steps of 0.25, so alpha is written at t
        // = 0, 0.25, 0.5 and 0.75 before the loop ends. A zero duration ends the loop after the
        // first frame.
        for (float t = 0f; t < 1f; t += TimeScaleIndependentUpdate.deltaTime / duration)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b,
                Mathf.Lerp(alpha, aValue, t));
            yield return null;
        }
    }

    /// <summary>
    /// Single-button kinds (SUCCESS, ERROR, ERROR_REVIVAL, PAUSE) show buttons[2], and two-button
    /// kinds (REVIVAL, RATE, EXIT, DOING_GREAT) show buttons 0 and 1. Each kind enables exactly one
    /// icon, and every kind except PAUSE animates in through ShowingPopUp.
    /// </summary>
    public void OpenPopUp(string title, string description, TYPE T)
    {
        {
            // While a level is loading, the request is dropped rather than queued, and no state
            // changes.
            if (Navigation.Instance.isInLoading)
            {
                return;
            }
            isOpened = true;
            canvas.SetActive(true);
            StartCoroutine(FadeTo(NotificationPanel, 0.95f, 0.2f));

            UIPopUpTitle.text = title;
            UIPopUpDescription.text = description;

            if (T == TYPE.SUCCESS)
            {
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.SUCCESS;
                UISuccessImage.SetActive(true);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIWowImage.SetActive(false);
                StartCoroutine(ShowingPopUp());
            }
            else if (T == TYPE.ERROR)
            {
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.ERROR;
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);
                StartCoroutine(ShowingPopUp());
            } //for fail only
            else if (T == TYPE.ERROR_REVIVAL)
            {
                // Laid out like ERROR; only CURRENT_ACTION differs, and that makes closing go to
                // the HOME level afterwards.
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
                CURRENT_ACTION = TYPE.ERROR_REVIVAL;
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);
                StartCoroutine(ShowingPopUp());
            }

            else if (T == TYPE.REVIVAL)
            {
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.REVIVAL;
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(true);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);
                StartCoroutine(ShowingPopUp());
            }

            else if (T == TYPE.RATE)
            {
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.RATE;
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(true);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);
                StartCoroutine(ShowingPopUp());
            }

            else if (T == TYPE.PAUSE)
            {
                // PAUSE skips the zoom and appears at once through ShowPopUpInstantly, with the
                // pause icon's scale set directly to PV.V_1_1_1.
                buttons[0].SetActive(false);
                buttons[1].SetActive(false);
                buttons[2].SetActive(true);
                buttonTexts[2].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
                CURRENT_ACTION = TYPE.PAUSE;
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(true);
                UIWowImage.SetActive(false);
                UIPAUSEImage.transform.localScale = PV.V_1_1_1;
                ShowPopUpInstantly();
            }

            else if (T == TYPE.EXIT)
            {
                // EXIT reuses the error icon with yes/no labels; Submit quits the application once
                // the close animation ends.
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.EXIT;
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(true);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(false);
                StartCoroutine(ShowingPopUp());
            }
            else if (T == TYPE.DOING_GREAT)
            {
                buttons[0].SetActive(true);
                buttons[1].SetActive(true);
                buttons[2].SetActive(false);
                buttonTexts[0].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.share));
                buttonTexts[1].text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
                CURRENT_ACTION = TYPE.DOING_GREAT;
                UISuccessImage.SetActive(false);
                UIRevivalImage.SetActive(false);
                UIErrorImage.SetActive(false);
                UIRateImage.SetActive(false);
                UIPAUSEImage.SetActive(false);
                UIWowImage.SetActive(true);
                StartCoroutine(ShowingPopUp());
            }

        }
    }

    
    /// <summary>
    /// Resumes play first if Time.timeScale is 0, then clears GlobalData.isInPause and isClicked
    /// after the animation. From a REVIVAL or ERROR_REVIVAL popup it then loads HOME, whereas
    /// Submit's REVIVAL branch takes the video revival.
    /// </summary>
    public void ClosePopUp()
    {
        Debug.Log("Drumheads---->>>>>>> Clossing PopUp");
        if (Time.timeScale == 0)
            Manage.Instance.DoResume();
        StartCoroutine(ClosingPopUp(isClosed =>
        {
            GlobalData.isInPause = false;
            isClicked = false;
            if (CURRENT_ACTION == TYPE.REVIVAL || CURRENT_ACTION == TYPE.ERROR_REVIVAL)
            {
                Navigation.Instance.LoadLevel(Navigation.LEVEL.HOME);
            }
        }));
    }

    
    /// <summary>
    /// Overload used by Submit: it runs the same animation and passes the result to done, without
    /// touching pause state or navigation.
    /// </summary>
    public void ClosePopUp(Action<bool> done)
    {
        StartCoroutine(ClosingPopUp(isClosed =>
        {
            done(isClosed);
        }
        ));
    }

    
    /// <summary>
    /// The first call sets isClicked, and later calls do nothing until the chosen branch's close
    /// callback clears it, so one tap yields one action. Each branch's follow-up runs only after
    /// the close animation.
    /// </summary>
    public void Submit()
    {
        if (!isClicked)
        {
            isClicked = true;
            if (CURRENT_ACTION == TYPE.SUCCESS)
            {
                ClosePopUp(isClosed =>
                {
                    isClicked = false;
                });
            }
            else if (CURRENT_ACTION == TYPE.ERROR)
            {
                ClosePopUp(isClosed =>
                {
                    isClicked = false;
                });
            }

            else if (CURRENT_ACTION == TYPE.ERROR_REVIVAL)
            {
                ClosePopUp(isClosed =>
                {
                    isClicked = false;
                    Navigation.Instance.LoadLevel(Navigation.LEVEL.HOME);
                }
                );
            }

            else if (CURRENT_ACTION == TYPE.RATE)
            {
                // The rating page opens only after the close animation, and RateApp.isNeedToShow
                // ends up false.
                ClosePopUp(isClosed =>
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.thecyravan.drumheads");
                    isClicked = false;
                    RateApp.isNeedToShow = false;
                }
                );
            }

            else if (CURRENT_ACTION == TYPE.REVIVAL)
            {
                // After the popup closes, an analytics event is reported and then Manage is asked
                // to revive through a video.
                ClosePopUp(isClosed =>
                {
                    com.thecyravan.services.Analytics.AnalyticsService.Report("Expert_Revival_Took_By_Video");
                    Manage.Instance.RevivalByVideo();
                    isClicked = false;
                }
                );
            }

            else if (CURRENT_ACTION == TYPE.PAUSE)
            {
                // Play resumes before the close animation starts, whereas the other kinds act only
                // in the close callback.
                Manage.Instance.DoResume();

                ClosePopUp(isClosed =>
                {
                    GlobalData.isInPause = false;
                    isClicked = false;
                }
                );
            }

            else if (CURRENT_ACTION == TYPE.EXIT)
            {
                ClosePopUp(isClosed =>
                {
                    isClicked = false;
                    Application.Quit();
                }
                );
            }
            else if (CURRENT_ACTION == TYPE.DOING_GREAT)
            {
                ClosePopUp(isClosed =>
                {
                    isClicked = false;
                    FBActionHandler.Instance.ShareScoreOnFB(ScoreManager.highScore);
                }
                );
            }
        }
    }

    /// <summary>
    /// Shows the popup without animation: it activates the canvas, sets the panel alpha through
    /// Colors.Alpha and sets the popup scale directly.
    /// </summary>
    private void ShowPopUpInstantly()
    {
        canvas.SetActive(true);

        NotificationPanel.color = Colors.Alpha(NotificationPanel.color, 220f);
        UIParentPopUp.transform.localScale = PV.V_1_1_1;
    }

    /// <summary>
    /// Fades NotificationPanel toward 0.9 and zooms the loading graphic to PV.VECTOR_1_P3 and then
    /// to PV.V_1_1_1, yielding PV.P2 after each zoom before reporting true.
    /// </summary>
    IEnumerator ShowingProgressBar(Action<bool> isShown)
    {
       
        canvas.SetActive(true);

        StartCoroutine(Actions.FadeTo(NotificationPanel, 0.9f, 0.2f));

        UIParentProgressBar.SetActive(true);

        StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f)); 
        yield return PV.P2; 
        StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, PV.V_1_1_1, 0.2f));
        yield return PV.P2;
        isShown(true);

    }

    /// <summary>
    /// Reverses the show: a zoom to PV.VECTOR_1_P3, then a shrink to zero while the panel fades.
    /// The parent is deactivated only after the second wait, and the shared canvas too unless a
    /// popup opened meanwhile.
    /// </summary>
    IEnumerator HidingProgressBar()
    {
        StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, PV.VECTOR_1_P3, 0.2f));
        yield return PV.P2; StartCoroutine(Actions.ZoomTo(UIProgressBarLoading, Vector3.zero, 0.2f));
        StartCoroutine(Actions.FadeTo(UIProgressBarPanel, -0.1f, 0.2f));

        yield return PV.P2;

        UIParentProgressBar.SetActive(false);
        if (!isOpened)
            canvas.SetActive(false);
    }

    /// <summary>
    /// Zooms to PV.VECTOR_1_P3, yields PV.P2, then starts the zoom to PV.V_1_1_1; the coroutine
    /// ends without waiting for that last zoom.
    /// </summary>
    IEnumerator ShowingPopUp()
    {
        StartCoroutine(Actions.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));
        yield return PV.P2; StartCoroutine(Actions.ZoomTo(UIParentPopUp, PV.V_1_1_1, 0.2f));

    }

    /// <summary>
    /// Reports true only after the shrink, the fade, clearing isOpened and deactivating the canvas.
    /// </summary>
    IEnumerator ClosingPopUp(Action<bool> isClosed)
    {
        // Cleared on every close, whatever the popup kind.
        RateApp.isNeedToShow = false;
        // The overshoot zoom runs only while a popup is open; the shrink, fade and canvas
        // deactivation below run either way.
        if (isOpened)
            StartCoroutine(Actions.ZoomTo(UIParentPopUp, PV.VECTOR_1_P3, 0.2f));

        yield return PV.P2; StartCoroutine(Actions.ZoomTo(UIParentPopUp, Vector3.zero, 0.2f));

        StartCoroutine(Actions.FadeTo(NotificationPanel, -0.1f, 0.2f));
        // isOpened stays true until the fade step ends, so a HidingProgressBar that finishes
        // meanwhile keeps the canvas active.
        yield return PV.P2; isOpened = false;
        canvas.SetActive(false);

        isClosed(true);

        yield return null;
    }

    #endregion

    /// <summary>
    /// Every value has its own branch in both OpenPopUp and Submit.
    /// </summary>
    public enum TYPE
    {
        ERROR,
        SUCCESS,
        RATE,
        REVIVAL,
        ERROR_REVIVAL,
        PAUSE,
        EXIT,
        DOING_GREAT
    }
}
