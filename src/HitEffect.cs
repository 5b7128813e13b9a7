/*
 * Plays a hit flash on a sprite by growing it from zero scale while fading its alpha out over 0.4
 * s. After the fade it deactivates the object. A static Instance exposes the first HitEffect to
 * start.
 */
using System.Collections;
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    public static HitEffect Instance;
    public SpriteRenderer spRand;

    void Start()
    {
        // Later copies do not replace the first registered instance.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Alpha is reset to fully opaque before the coroutines start, so a repeated hit restarts the
    /// fade from full visibility. The object must be active for StartCoroutine to succeed.
    /// </summary>
    public void StartEffect(int colorIndex)
    {
        spRand.color = new Color(spRand.color.r, spRand.color.g, spRand.color.b, 1);
        StartCoroutine(ZoomIn());
        
        StartCoroutine(FadeOut());
    }

    IEnumerator ZoomIn()
    {
        Vector2 scale = Vector3.zero;
        // Scale restarts from zero and grows 7 units per second. The loop checks the scale set on
        // the previous frame, so it stops slightly past 0.3, after roughly 0.043 s.
        while (transform.localScale.x < 0.3f)
        {
            scale.x += Time.deltaTime * 7;
            scale.y += Time.deltaTime * 7;
            transform.localScale = scale;

            yield return null;
        }
    }



    IEnumerator FadeOut()
    {
        Color startColor = spRand.color;
        Color endColor = new Color(spRand.color.r, spRand.color.g, spRand.color.b, 0);
        float time = .4f, t = 0;
        // Deactivating the object at the end also stops any coroutine still running on it.
        while (t < time)
        {
            float percentage = t / time;
            spRand.color = Color.Lerp(startColor, endColor, percentage);
            yield return null;
            t += Time.deltaTime;
        }

       
        gameObject.SetActive(false);
       
    }
}
