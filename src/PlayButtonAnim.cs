/*
 * Animates the play button on press by shrinking it and fading its image alpha. When fully
 * transparent, it loads the gameplay scene. Both coroutines run in parallel and only the fade
 * triggers the scene change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayButtonAnim : MonoBehaviour
{
    public GameObject btnPlay;
    public Text score;
    public Text bestScore;
    public static int lastScore = 0;

    public void Play()
    {
        StartCoroutine(ZoomOut());
        StartCoroutine(Fade());
    }

    IEnumerator ZoomOut()
    {
        // Scale starts at 1 regardless of the current value and drops 7 per second, stopping once
        // below 0.5 after about 0.07 s.
        Vector3 v = Vector2.one;
        RectTransform rect = btnPlay.GetComponent<RectTransform>();

        while (rect.localScale.x > 0.5f)
        {
            v.x -= 7 * Time.deltaTime;
            v.y -= 7 * Time.deltaTime;
            rect.localScale = v;

            yield return null;
        }
    }

    IEnumerator Fade()
    {
        Image img = btnPlay.GetComponent<Image>();

        // Alpha drops 2 per second, so about 0.5 s from full opacity before the game scene loads.
        while (img.color.a > 0f)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, img.color.a - 2 * Time.deltaTime);
            yield return null;
        }

        // The scene index comes from casting the Navigation.LEVEL.GAMEPLAY enum value, so that
        // value must match the build index.
        Application.LoadLevel((int)Navigation.LEVEL.GAMEPLAY);
    }
}
