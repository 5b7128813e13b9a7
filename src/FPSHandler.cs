/*
 * Applies the inspector-set fps value as the application's target frame rate on Awake.
 */
using UnityEngine;

public class FPSHandler : MonoBehaviour
{
    float deltaTime = 0.0f;
    public int fps = 60;
    void Awake()
    {
        Application.targetFrameRate = fps;
    }

    public static float currentFps=0;


}
