/*
 * Shows a smoothed frame time and frames-per-second readout as a white label in the top-left
 * corner of the screen.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Exponential moving average that moves 10% toward each new frame time, so the readout
        // does not jitter from frame to frame.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

    }

    void OnGUI()
    {

        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // Label height is 2% of the screen height and the font is twice that; for h = 1000, the
        // rect is 20 px tall with a 40 px font.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100 * 2;

        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);

    }
}
