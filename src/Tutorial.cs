/*
 * Runs a tutorial overlay on the gameplay screen. When the static tutorial flag is set on Awake,
 * the hand and tutorial objects are shown and the progress bar and score are hidden. Update then
 * watches the target tile: once it falls below y -2 it saves and resets the tile speed, stops
 * DifficultyManager, places the hand 0.7 units above the tile and swaps the hand between two
 * sprites every 0.2 seconds. When the tile rises back above -2 the saved speed is restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
	public static Tutorial Instance;

	public SpriteRenderer spRenderer;

	public Sprite[] sp;
	
	public static bool isInTutorial = false;
	
	public GameObject tutorialHand;

	public GameObject progressbarUI;
	
	public Text scoreText;

	public GameObject tutorial;

	Vector2 pos;

	private float speed;
	
	/// <summary>
	/// Makes the drop below -2 trigger only once per descent, until the tile rises above -2 again.
	/// </summary>
	private bool isCheck;

	private int index;
	
	public int[] tutorialChunk;

	void Awake ()
	{
		index = 0;

		if(isInTutorial)
		{
			tutorial.SetActive(true);
			tutorialHand.SetActive(true);
			progressbarUI.SetActive(false);
			scoreText.gameObject.SetActive(false);
		}
		else
		{
			tutorial.SetActive(false);
			tutorialHand.SetActive(false);
			progressbarUI.SetActive(true);
			scoreText.gameObject.SetActive(true);
		}
		
		if(Instance== null)
		{
			Instance = this;
		}
	}
	
	
	void Update () 
	{
		if(isInTutorial)
		{
			if(TilesManager.target.transform.position.y < -2f && !isCheck)
			{
				// Saved before ResetSpeed so the original speed can be restored once the target
				// moves back up.
				speed = TilesManager.speed;

				DifficultyManager.Instance.Stop ();

				TilesManager.ResetSpeed();

				pos = TilesManager.target.transform.position;
				pos.y += .7f;
				
				// Cancels an earlier repeat first so Animate never runs on two schedules at once.
				CancelInvoke();
				InvokeRepeating("Animate",.1f,.2f);
				isCheck = true;
				
				tutorialHand.transform.position = pos;
			}
			else if(TilesManager.target.transform.position.y > -2f && isCheck)
			{
				isCheck = false;
				
				TilesManager.speed = speed;
			}
		}
	}

	void Animate ()
	{
		// Switches between sp[0] and sp[1], so the array needs at least two sprites.
		if(index == 0)
		{
			index = 1;
			
			spRenderer.sprite = sp[index];
		}
		else
		{
			index = 0;
			
			spRenderer.sprite = sp[index];
		}
	}
}
