/*
 * Picks one of three preset scale and anchored-position pairs for the ui RectTransform from the
 * main camera's width-to-height aspect, once on Awake. The aspect is compared against three ratios
 * in a fixed order with a loose tolerance. The first match wins. The 3:2 case also changes the
 * shared TilesManager.offset. If no ratio matches, the ui keeps its authored layout.
 */
using UnityEngine;

public class ForceResize : MonoBehaviour
{
    public Transform ui;
    Camera cam;
    public Vector3 scaleIPhone4;
    public Vector3 ancorIPhone4;
    public Vector3 scaleIPhone5;
    public Vector3 ancorIPhone5;
    public Vector3 scaleIPad;
    public Vector3 ancorIPad;


    private float iPhone_4_Aspect = 0.666666666666f;
    private float iPhone_5_Aspect = 0.563380281690f;
    private float iPhone_6_Aspect = 0.562218890555f;
    private float iPhone_6_Plus_Aspect = 0.5625f;
    private float iPad_Aspect = 0.750f;

    private float android_16_9_Aspect = 0.5625f;
    private float android_4_3_Aspect = 0.75f;
    private float android_3_2_Aspect = 0.6666666666f;
    private float android_8_5_Aspect = 0.625f;
    private float android_5_3_Aspect = 0.6f;

    void Awake()
    {
        cam = Camera.main;
        // Order matters with the 0.05 tolerance: 0.6 (5:3) is 0.0375 from 0.5625 and takes this
        // branch. 0.625 (8:5) misses both 0.5625 and 0.75 and falls to the 3:2 branch, being
        // 0.0417 from 0.6667.
        if (Approximately(cam.aspect, android_16_9_Aspect))
        {
            ui.localScale = scaleIPhone5;
            ui.GetComponent<RectTransform>().anchoredPosition = ancorIPhone5;
        }
        else if (Approximately(cam.aspect, android_4_3_Aspect))
        {
            ui.localScale = scaleIPad;
            ui.GetComponent<RectTransform>().anchoredPosition = ancorIPad;
        }
        else if (Approximately(cam.aspect, android_3_2_Aspect))
        {
            ui.localScale = scaleIPhone4;
            ui.GetComponent<RectTransform>().anchoredPosition = ancorIPhone4;
            // Only the 3:2 branch writes this static value, so other aspects leave whatever value
            // it already holds.
            TilesManager.offset = 25.12f;
        }
    }

    /// <summary>
    /// True when the two values differ by at most 0.05 inclusive, a much wider tolerance than
    /// Mathf.Approximately.
    /// </summary>
    private bool Approximately(float a, float b)
    {
        float val = Mathf.Abs(a - b);
        if (val > 0.05f)
        {
            return false;
        }
        else { return true; }

    }
}
