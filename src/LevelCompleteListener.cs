/*
 * Drives the level-complete panel: on wake it shows the star rating and cross-fades its child
 * texts and images, and on start it logs the completion, marks the level successful, may unlock
 * the following level and saves progress. The Next, Retry and Home buttons are hidden or moved for
 * the last level (index 17) and for free mode. Home, Retry and Next reset time scale, ask
 * AdsManager for its level-end ad and change GameManager state before a scene loads. NextLevel
 * either advances the level index or, after the last level, unlocks an episode and restarts at
 * level 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteListener : MonoBehaviour {
	GameObject manager;
	public Button btnNext;
	public Button btn_Home;
	public Button btn_retry;
	private Image[] Images;
	private Text[] Text;
	private FadeInOut fadeInOut;
	
	public Text TimeText, MaxSpeed, LevelReward, TotalCash;
	private Refrences refObj;
	private PlayerController player;
	private StarsPerLevel stars;
	
	public Image MiddleStar, LeftStar, RightStar;
	
	
	void Awake()
	{
		refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
		fadeInOut= GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
		stars = GameObject.FindWithTag("Manager").GetComponent<StarsPerLevel>();
		stars.ShowStars();
		Images =  this.GetComponentsInChildren<Image>();
		Text= this.GetComponentsInChildren<Text>();
		
		fadeInOut.CrossFade (Text,Images, 0f,0f);
		fadeInOut.CrossFade (Text,Images, 1,1);
		
	}
	void Start () {
		
		// The event name uses currentLevel + 1, so the first level (index 0) logs as
		// LevelComplete1.
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete" + (UserPrefs.currentLevel + 1));
		
		manager=GameObject.FindWithTag("Manager");
		
		Variables.isLevelSuccessfull=true;
		
		player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
		
		// Unlocks the next level only when the one just cleared is the highest unlocked: with
		// currentLevel 4 and unlockLevelsArrays[0] at 5, the value becomes 6, while replaying an
		// earlier level leaves it unchanged. The currentLevel < 17 check keeps the count at 18
		// after the last level. Only slot 0 is read and written here, whatever the current
		// episode.
		if(UserPrefs.unlockLevelsArrays[0] == UserPrefs.currentLevel + 1 &&
		   UserPrefs.currentLevel<17)
		{
			UserPrefs.unlockLevelsArrays[0]=UserPrefs.unlockLevelsArrays[0]+1;
		}
		
		// Saving here, before any button can load another scene, keeps the unlock even if the
		// panel is never left through a button.
		UserPrefs.Save();
		
		// Index 17 is the last level, so Next is hidden and disabled and Home and Retry are moved
		// to share the row.
		if (UserPrefs.currentLevel==17)
		{
			btnNext.GetComponent<Image>().enabled=false;
			btnNext.interactable=false;
			btn_Home.GetComponent<RectTransform>().anchoredPosition= new Vector2(-117,-211);
			btn_retry.GetComponent<RectTransform>().anchoredPosition= new Vector2(126,-211);
			
		}
		
		// Free mode has no next or retry, so both are hidden and Home is centred; this block runs
		// after the last-level block, so its Home position wins.
		if(Variables.currentModeType==Variables.ModeType.FREEMODE)
		{
			btnNext.GetComponent<Image>().enabled=false;
			btnNext.interactable=false;
			btn_retry.GetComponent<Image>().enabled=false;
			btn_retry.interactable=false;
			btn_Home.GetComponent<RectTransform>().anchoredPosition= new Vector2(5,-211);
		}
	}
	
	
	public void onHomeBtnClick()
	{
		// Music is unmuted according to UserPrefs.isSound.
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		// Time.timeScale is global and carries over into the next scene, so it is set back to 1
		// before loading.
		Time.timeScale=1f;
		
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
		                               GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
	}
	
	
	
	public void onRetryBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		// The loading overlay is spawned before the reload starts; LoadScene(1) then runs as a
		// coroutine on this component.
		Instantiate(Resources.Load("uGUIMenus/Loading"));
		Time.timeScale=1f;
		
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		
		// Mission type is reset only in campaign mode, before the state change and the reload of
		// the same level.
		if(Variables.currentModeType==Variables.ModeType.CAMPAIGN)
		{
			refObj.setMissionType();
		}
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
		                               GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));
	}
	
	public void onNextBtnClick()
	{
		// Plays the click and then sets the sound state back to NONE before NextLevel applies its
		// own state change.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
		Time.timeScale=1f;
		
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Instantiate(Resources.Load("uGUIMenus/Loading"));
		NextLevel();
	}
	
	/// <summary>
	/// Only unmutes music by the sound preference and resets time scale; it changes no game state,
	/// loads no scene and leaves the panel open.
	/// </summary>
	public void onCloseBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		Time.timeScale=1f;
		
		
	}
	
	
	
	
	void NextLevel ()
	{
		// Taken when the cleared level is the last (index 17, since 17 + 1 = 18). While
		// currentEpisode is below the length of unlockLevelsArrays, it marks
		// episodeUnlockArray[currentEpisode], restarts at level 0 and loads scene 0; otherwise it
		// returns to the menu.
		if(UserPrefs.currentLevel+1>=18)
		{	
			
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
			                               GameManager.GameState.GAMEPLAY);
			
			if (UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{	
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.currentLevel=0;
				UserPrefs.Save();
				if(Variables.currentModeType==Variables.ModeType.CAMPAIGN)
				{
					refObj.setMissionType();
				}
				
				StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0));
			}
			else
			{
				Application.LoadLevel("MenuScene");
			}
		}
		else //Go to next level
		{
			// Otherwise the level index advances by one, capped at 17: from 5 it becomes 6, and
			// scene 0 loads with that level.
			if(UserPrefs.currentLevel<17)
			{
				UserPrefs.currentLevel++;
			}
			if(Variables.currentModeType==Variables.ModeType.CAMPAIGN)
			{
				refObj.setMissionType();
			}
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
			                               GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0));
		}
	}
	
	
	/// <summary>
	/// Advances the level index with the same cap at 17. It then opens the vehicle selection menu
	/// when MenuManager reports one, or else loads gameplay scene 0 directly.
	/// </summary>
	void LevelOfNextEp()
	{
		if(UserPrefs.currentLevel<17)
		{
			UserPrefs.currentLevel++;
		}
		
		if(SingeltonBase<MenuManager>.Instance.isVehicleMenuPresent)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
			                               GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
			                               GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0));
		}
	}
	
	
	
	/// <summary>
	/// Acts only when currentLevel has reached 18 and currentEpisode is below the number of unlock
	/// slots. It then marks the episode unlocked, sets the previous episode's slot to 6 and the
	/// current one to 1, and saves. currentEpisode must be at least 1 here, since slot
	/// currentEpisode - 1 is written.
	/// </summary>
	void UnlockNextEpisode()
	{
		if(UserPrefs.currentLevel>=18)
		{
			Debug.Log("Next Episode Unlocked");
			if (UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{	
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]=6;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode]=1;
				UserPrefs.Save();
				
			}
		}
		
	}
}
