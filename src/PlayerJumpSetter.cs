/*
 * Picks the jump animator controller for the selected horse once at start, from that horse's jump
 * stat.
 */
using UnityEngine;

public class PlayerJumpSetter : MonoBehaviour {
	
	public RuntimeAnimatorController[] jumpAnimators;
	
	Animator playerAnimator;
	
	// Use this for initialization
	void Start () {
	
		playerAnimator=GetComponent<Animator>();
		
		setJumpAnimation();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void setJumpAnimation()
	{
		int animatorNumber=0;
		
		// A horse index outside 0 to 4 leaves the Animator's controller unchanged.
		if(Constants.HorseIndex==0)
		{
			// Maps the jump stat onto four controllers: 10 gives ceil(4) = 4, index 3; 3 gives
			// ceil(1.2) = 2, index 1; a stat of 0 gives index -1 and throws.
			animatorNumber=Mathf.CeilToInt(UserPrefs.Item1Jump/10.0f*4);
			
			playerAnimator.runtimeAnimatorController=jumpAnimators[animatorNumber-1];
		}
		
		else if(Constants.HorseIndex==1)
		{
			animatorNumber=Mathf.CeilToInt(UserPrefs.Item2Jump/10.0f*4);
			
			playerAnimator.runtimeAnimatorController=jumpAnimators[animatorNumber-1];
		}
		
		else if(Constants.HorseIndex==2)
		{
			animatorNumber=Mathf.CeilToInt(UserPrefs.Item3Jump/10.0f*4);
			
			playerAnimator.runtimeAnimatorController=jumpAnimators[animatorNumber-1];
		}
		
		
		else if(Constants.HorseIndex==3)
		{
			animatorNumber=Mathf.CeilToInt(UserPrefs.Item4Jump/10.0f*4);
			
			playerAnimator.runtimeAnimatorController=jumpAnimators[animatorNumber-1];
		}

		else if(Constants.HorseIndex==4)
		{
			animatorNumber=Mathf.CeilToInt(UserPrefs.Item5Jump/10.0f*4);
			
			playerAnimator.runtimeAnimatorController=jumpAnimators[animatorNumber-1];
		}
		
	}
}
