/*
 * Reacts to outcomes broadcast through FBActionHandler's static fbEventHandler while the component
 * is enabled, logging every event name first. Login success and score-send success trigger score
 * loading, login failure and logout hide the friend list, and a friend-score success shows it only
 * outside gameplay. Five failure kinds share one localized network-error popup shown through
 * Notification.Notify, and the remaining events are only logged.
 */
using UnityEngine;

public class FBEventReceiver : MonoBehaviour {

    /// <summary>
    /// Subscribing here and removing the same handler in OnDisable stops the static event from
    /// invoking this component while it is disabled. Without the removal, every re-enable would add
    /// another subscription, so each event would be handled more than once.
    /// </summary>
    void OnEnable()
    {
        FBActionHandler.fbEventHandler += FBEventReceived;
    }

    void OnDisable()
    {
        FBActionHandler.fbEventHandler -= FBEventReceived;
    }

    void FBEventReceived(FB_EVENTS events)
    {
        Debug.Log("Event Name " + events.ToString());

        switch (events)
        {
            case FB_EVENTS.LOGIN_SUCCESS:
                // After a login, scores are loaded and then requests are fetched, in that call
                // order, on the shared FBActionHandler instance.
                FBActionHandler.Instance.LoadScore();
                FBActionHandler.Instance.GetRequests();
                break;
            case FB_EVENTS.LOGIN_FAILED:
                FBActionHandler.Instance.ShowFriendListUI(false);
                break;
            case FB_EVENTS.LOGOUT:
                FBActionHandler.Instance.ShowFriendListUI(false);
                break;
            case FB_EVENTS.GIFT_SEND_SUCCESS:
                break;
            case FB_EVENTS.GIFT_SEND_FAILED:
                // This same oops / network-problem ERROR popup is used for gift, challenge,
                // connection, share and invite failures. Notification.OpenPopUp drops it without
                // showing anything while Navigation reports loading.
                Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), Notification.TYPE.ERROR);
                break;
            case FB_EVENTS.CHALLENGE_SUCCESS:
                break;
            case FB_EVENTS.CHALLENGE_FAILED:
                Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), Notification.TYPE.ERROR);
                break;
            case FB_EVENTS.FRIEND_SCORE_SUCCESS:
                // The friend list is shown only when GlobalData.isInGamePlay is false, so a score
                // result that arrives during play leaves the screen unchanged.
                if (!GlobalData.isInGamePlay)
                {
                    FBActionHandler.Instance.ShowFriendListUI(true);
                }
                break;
            case FB_EVENTS.FRIEND_SCORE_FAILED:
                break;
            case FB_EVENTS.FRIEND_LIST_SUCCESS:
                break;
            case FB_EVENTS.FRIEND_LIST_FAILED:
                break;
            case FB_EVENTS.SCORE_SEND_SUCCESS:
                // A successful score send is followed by a fresh LoadScore call on the shared
                // handler.
                FBActionHandler.Instance.LoadScore();
                break;
            case FB_EVENTS.SCORE_SEND_FAILED:
                break;
            case FB_EVENTS.CONNECTION_FAILURE:
                Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), Notification.TYPE.ERROR);
                break;
            case FB_EVENTS.SHARE_FAILED:
                Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), Notification.TYPE.ERROR);
                break;
            case FB_EVENTS.INVITE_FAILED:
                Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), Notification.TYPE.ERROR);
                break;
            case FB_EVENTS.GIFT_RECEIVE_SUCCESS:
                break;

            default:
                break;

        }

    }
}
