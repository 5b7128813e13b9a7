/*
 * Static mode flags shared app-wide; Notification clears isInPause on close.
 */
using UnityEngine;

public class GlobalData {

    public static bool isInGamePlay;
    public static bool isInGameOver;
    public static bool isInPause;
    public static bool isInTutorial;
}
