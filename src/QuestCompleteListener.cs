/*
 * Handles the quest-complete panel buttons, each choosing its behaviour by GameObject name. On
 * start it begins a repeating punch animation on img_Share, hides the Facebook and Twitter buttons
 * when recording is possible and hides the Everyplay button when it is not. A click may request a
 * level-end ad, then closes the panel, reloads gameplay, goes home or opens a social page.
 */
using UnityEngine;
public class QuestCompleteListener:MonoBehaviour
{
	GameObject manager;
	GameObject Share;
	void Start()
	{
		manager=GameObject.Find("Manager");
		Share = GameObject.Find("img_Share");
		PunchLogo();
		if(gameObject.name.Equals("btn_Facebook")&&UserPrefs.canRecord){
			CanvasGroup button = gameObject.GetComponent<CanvasGroup>();
			button.alpha = 0.0f;
			button.interactable=false;
			button.blocksRaycasts = false;
		}
		if(gameObject.name.Equals("btn_Twitter")){
			if(UserPrefs.canRecord){
				CanvasGroup button = gameObject.GetComponent<CanvasGroup>();
				button.alpha = 0.0f;
				button.interactable=false;
				button.blocksRaycasts = false;
			}
			// The share image is made fully visible while no gem has been awarded for a Twitter
			// share.
			if(!UserPrefs.gemAwardedOnTwitterShare){
				Share.GetComponent<CanvasGroup>().alpha = 1f;
			}
		}
		if(gameObject.name.Equals("btn_Everyplay")){
			if(!UserPrefs.canRecord){
				CanvasGroup button = gameObject.GetComponent<CanvasGroup>();
				button.alpha = 0.0f;
				button.interactable=false;
				button.blocksRaycasts = false;
			}
		}
	}
	public void OnBtnClick()
	{

		// The ad request needs the six challenge counters to total more than 1: counters of 1, 1,
		// 0, 0, 0, 0 sum to 2 and request it, while a single 1 does not.
		if(UserPrefs.currentChallenge1+UserPrefs.currentChallenge2+UserPrefs.currentChallenge3+
		   UserPrefs.currentChallenge4+UserPrefs.currentChallenge5+UserPrefs.currentChallenge6>1)
		{
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		}

		if(name.Equals("btn_Resume")||name.Equals("btn_Cancel")||name.Equals("btn_Next"))
		{
			Destroy(GameObject.FindWithTag("QuestComplete"));
			SingeltonBase<GameManager>.Instance.ChangeState(
				GameManager.SoundState.BUTTONCLICKSOUND,
				GameManager.GameState.GAMEPLAY);
		}
		else if(name.Equals("btn_Restart"))
		{
			Destroy(GameObject.FindWithTag("QuestComplete"));
			// Reloads by build index 2 rather than by scene name; the state change after it still
			// runs because the load completes after this frame.
			Application.LoadLevel(2);
			SingeltonBase<GameManager>.Instance.ChangeState(
				GameManager.SoundState.BUTTONCLICKSOUND,
				GameManager.GameState.GAMEPLAY);
		}
		else if(name.Equals("btn_Home"))
		{			
			// The sound state is cleared to NONE before the panel is destroyed and the menu load
			// begins.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			Destroy(GameObject.FindWithTag("QuestComplete"));
			Application.LoadLevel("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState(
				GameManager.SoundState.BUTTONCLICKSOUND,
				GameManager.GameState.MAINMENU);
		}
		else if(name.Equals("btn_Facebook"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(
				GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Facebook");
			ShowFacebook();
		}
		else if(name.Equals("btn_Twitter"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(
				GameManager.SoundState.BUTTONCLICKSOUND);
			ShowTwitter();
		}
	}
	/// <summary>
	/// Schedules its own next call 2.5 seconds ahead before punching, so the 2-second punch repeats
	/// with a half-second gap for as long as this component exists.
	/// </summary>
	public void PunchLogo(){
		Invoke("PunchLogo", 2.5f);
		iTween.PunchScale(Share, new Vector3(1.5f, 1.5f, 1.5f), 2f);
	}
	void ShowFacebook()
	{
		// Marks the player as a Facebook fan as soon as the page is opened; the flag is not saved
		// here.
		UserPrefs.isFbFan=true;
		Application.OpenURL("http://www.facebook.com/ExampleStudio");
	}
	
	void ShowTwitter()
	{
		UserPrefs.isTwitterAnnouncer=true;
		Application.OpenURL("http://www.twitter.com/ExampleStudio");
	}


}
