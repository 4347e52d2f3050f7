/*
 * Turns an upward swipe into a horse jump and clears the level-0 jump tutorial. Update reads one
 * touch per frame, records where it began, and on release calls jumpPlayer if the stroke was long,
 * upward and nearly vertical. jumpPlayer switches gravity off on the PlayerController's rigidbody
 * and schedules adjustCenter to restore gravity and the run sound 1.18 s later. A flag limits the
 * neigh sound to once per second.
 */
using UnityEngine;


public class JumpOnSwipe : MonoBehaviour {
	public float MinSwipeDistance;

	public float SwipeAllowedVariance;

	bool trackSwipe = false;

	Vector2 firstPressPos ;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	
	PlayerController playerController;
	
	bool isJumpSoundPlayable = true;
	
	void Start ()
	{
		playerController=GetComponent<PlayerController>();
	}
	
	void Update ()
	{

		if (Input.touches.Length > 0)
		{
			
			//get one finger swipes
			Touch t = Input.GetTouch (0);

			//extra check if user try to perform multiple touches
			if(Input.touches.Length>1)
				t = Input.GetTouch (1);
			
			// Only touches away from the outer eighth on each side count: on an 800 px wide
			// screen, x must lie between 100 and 700.
			if(t.position.x > Screen.width/8)
			{
				if(t.position.x < Screen.width - Screen.width/8)
				{
					if (t.phase == TouchPhase.Began)
					{
						firstPressPos = new Vector2 (t.position.x, t.position.y);
						trackSwipe = true;
					}
					
					if (t.phase == TouchPhase.Ended)
					{
						secondPressPos = new Vector2 (t.position.x, t.position.y);
						currentSwipe = secondPressPos - firstPressPos;
						
						// Check if the currentSwipe distance is greater than minimum swipe distance and also if its in the upward direction and also within the allowed variance.
						if ((currentSwipe.magnitude > MinSwipeDistance) && (currentSwipe.y > 0) && (Mathf.Abs (currentSwipe.x) < SwipeAllowedVariance))
						{
							jumpPlayer() ;
							
							trackSwipe = false;
						}
					}
					
					
					if (t.phase == TouchPhase.Canceled)
					{
						trackSwipe = false;
					}
				}
				
			}
		}

		// trackSwipe is true from a counted touch's Began until a qualifying swipe or a cancel, so
		// this runs as soon as such a touch starts while the tutorial object exists.
		if ((UserPrefs.currentLevel == 0) && (trackSwipe) && (GameObject.Find("JumpTutorial(Clone)")))
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:Tutorial:JumpSuccess");
            
            playerController.enabled=true;
			playerController.GetComponent<Animator>().enabled=true;
			playerController.isTutorialRunning=false;
			Destroy(GameObject.Find("JumpTutorial(Clone)"));
		}
	}

	public void jumpPlayer()
	{
		SingeltonBase<SoundManager>.Instance.stopRunSound();

		playerController.playerRigidbody.useGravity = false;
		
		if (isJumpSoundPlayable == true)
		{
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NEIGHSOUND);
			isJumpSoundPlayable = false;
			Invoke("setIsJumpSoundPlayable", 1.0f);
		}

		// Each call schedules its own restore, so several jumps within 1.18 s queue several
		// restores.
		Invoke("adjustCenter",1.18f);
	}

	private void adjustCenter()
	{
		playerController.playerRigidbody.useGravity = true;
		SingeltonBase<SoundManager>.Instance.playRunSound();
	}
	private void setIsJumpSoundPlayable()
	{
		isJumpSoundPlayable = true;
	}
}
