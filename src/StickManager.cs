/*
 * Shows this stick at a given point with zero rotation, plays its "hit" animation, and hides it
 * half a second later.
 */
using UnityEngine;

public class StickManager : MonoBehaviour
{
    public Animator animator;
    public static StickManager Instance;
    private Vector3 rotationVector;
    public int t = 1;

    void Start()
    {
        // Only the first instance to start becomes the shared Instance.
        if (StickManager.Instance == null)
        {
            StickManager.Instance = this;
        }
        rotationVector = new Vector3(0, 0, 0);
    }

    public void SetInitPosition(Vector2 pos)
    {
        transform.position = pos;
        transform.localEulerAngles = rotationVector;
        gameObject.SetActive(true);
        animator.SetTrigger("hit");
        Invoke("DeActiveAnim", 0.5f);
    }

    public void DeActiveAnim()
    {
        gameObject.SetActive(false);
        // Cancels any pending delayed hide.
        CancelInvoke();
    }
}
