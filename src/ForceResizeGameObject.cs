/*
 * Chooses one of three preset scale and local-position pairs for the ui Transform from the main
 * camera's aspect ratio on Awake. The checks run in the order 16:9, then 4:3, then 3:2 with a 0.05
 * tolerance. The first match is applied and unmatched aspects leave the transform unchanged.
 * Unlike the RectTransform variant, it writes localPosition and touches no shared state.
 */
using UnityEngine;

public class ForceResizeGameObject : MonoBehaviour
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
        // Because of the tolerance, a 5:3 aspect of 0.6 lands here, and 8:5 (0.625) only matches
        // the 3:2 branch further down.
        if (Approximately(cam.aspect, android_16_9_Aspect))
        {
            ui.localScale = scaleIPhone5;
            ui.localPosition = ancorIPhone5;
        }
        else if (Approximately(cam.aspect, android_4_3_Aspect))
        {
            ui.localScale = scaleIPad;
            ui.localPosition = ancorIPad;

        }
        else if (Approximately(cam.aspect, android_3_2_Aspect))
        {
            ui.localScale = scaleIPhone4;
            ui.localPosition = ancorIPhone4;
        }
    }

    /// <summary>
    /// Inclusive 0.05 window: a difference of exactly 0.05 still counts as a match.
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
