using UnityEngine;

public class DownImgController : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update ()
    {

        // Hides the object once it falls below y = -15 in world space.
        if (gameObject.transform.position.y<-15.0f)
        {
            gameObject.SetActive(false);
        }
	}
}
