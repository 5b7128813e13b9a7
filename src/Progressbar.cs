/*
 * Drives an Image's fill amount smoothly toward a target set by Progress. It eases a little each
 * frame in Update and fires a static callback on every eased step. Once within 0.005 of the
 * target, it snaps exactly to it and stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Progressbar : MonoBehaviour
{
    public static Progressbar instance;

    [SerializeField]
    private Image progressImage;
    private float time;
    public float amount;

    public float currentAmount;
    public static Action OnFillAmountChanged = delegate
    {
    };

    private static Action aip;
    private bool isCompleted = true;

    private void Awake()
    {
        // Keeps the first Progressbar that wakes; later ones leave instance untouched.
        instance = instance == null ? this : instance;


    }

    /// <summary>
    /// Sets the new target and re-arms the easing; the actual movement happens in the following
    /// Update calls.
    /// </summary>
    public void Progress(float amount, float speed = 12f)
    {
        this.amount = amount;
        isCompleted = false;
    }

    void Run()
    {
        if (!isCompleted)
        {
            if (Mathf.Abs(progressImage.fillAmount - amount) > 0.005f)
            {
                // Covers Time.deltaTime × 12 of the remaining gap each frame. At 60 fps that is
                // 0.2, so going from 0 to 1 gives 0.2, then 0.36, and so on.
                currentAmount = Mathf.Lerp(progressImage.fillAmount, amount, Time.deltaTime * 12);
                progressImage.fillAmount = currentAmount;
                OnFillAmountChanged.Invoke();
            }

            else
            {
                // The final snap does not invoke OnFillAmountChanged; listeners only see the eased
                // steps.
                isCompleted = true;
                progressImage.fillAmount = amount;
            }
        }
    }

    void Update()
    {
        Run();
    }

}
