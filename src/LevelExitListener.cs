/*
 * Runs the in-game pause and exit panel, checking its own GameObject's name to pick behaviour so
 * one script can serve several buttons. Opening it fades the panel in, hides the HUD and controls,
 * sets Variables.isPaused and mutes whichever of sound and music are enabled. The sound and music
 * buttons show sprites from a ReferenceScript, which is created from Resources if absent. Most
 * ways out re-apply the sound and music preferences, reset time scale and clear isPaused, then
 * either close the panel and restore the HUD or load the menu or gameplay scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelExitListener : MonoBehaviour {
	
	GameObject manager;
	Refrences refObj  ;
	private Scrollbar TiltSensitivityBar;
	private Image[] Images;
	private Text[] Text;
	private FadeInOut fadeInOut;
	private EventHandler handle;
	public Text ObjectiveText;
	private GameObject btnMusic;
	private GameObject btnSound;
	private ReferenceScript references;
	public Animator MainPanel;  
	void Awake()
	{
		// In campaign mode the camera's Radar is switched off when the panel opens.
		if(Variables.currentModeType==Variables.ModeType.CAMPAIGN)
		{
			Camera.main.GetComponent<Radar>().enabled = false;
		}
		handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
		Images =  this.GetComponentsInChildren<Image>();
		Text= this.GetComponentsInChildren<Text>();
		fadeInOut = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
		fadeInOut.CrossFade (Text,Images, 0f,0f);
		fadeInOut.CrossFade (Text,Images, 1f,0.5f);
		// The first Scrollbar among the children serves as the tilt sensitivity control read by
		// TiltSensitivityChanged.
		TiltSensitivityBar = this.gameObject.GetComponentInChildren<Scrollbar>();
		btnMusic = GameObject.FindWithTag("btnMusic");
		btnSound = GameObject.FindWithTag("btnSound");
		
		// Creates the Referrer prefab from Resources when no object with that tag exists and
		// otherwise reuses the tagged one, so the sprite lookups below have a ReferenceScript to
		// ask.
		if(GameObject.FindWithTag("Referrer") == null)
		{
			GameObject newReferenceScript =(GameObject)Instantiate(Resources.Load("Referrer"));
			references = newReferenceScript.GetComponent<ReferenceScript>();
		}
		else
			references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		// Checking the sound and music for sprite reflections
		if(!UserPrefs.isSound)
		{
			btnSound.GetComponent<Image>().sprite= references.GetSprite("sound-off");
		}
		else
		{
			btnSound.GetComponent<Image>().sprite= references.GetSprite("sound-on");
		}
		
		if(!UserPrefs.isMusic)
		{
			btnMusic.GetComponent<Image>().sprite= references.GetSprite("music-off");
		}
		else
		{
			btnMusic.GetComponent<Image>().sprite= references.GetSprite("music-on");
		}
	}
	void Start () {
		// Campaign shows the hurdle count for the current level index from
		// Constants.Hurdles_per_Level, and free mode shows a fixed objective; with no
		// ObjectiveText assigned, neither runs.
		if (ObjectiveText && Variables.currentModeType==Variables.ModeType.CAMPAIGN)
		{
			ObjectiveText.text=""+Constants.Hurdles_per_Level[UserPrefs.currentLevel];
		}
		else if (ObjectiveText && Variables.currentModeType == Variables.ModeType.FREEMODE)
		{
			ObjectiveText.text="Survive and Kill";
		}
		
		
		refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
		// Hides the HUD and controls at once; BtnOnClose and the resume branch of BtnOnClick show
		// them again.
		refObj.ShowHudAndControls(false,0f);
		manager=GameObject.FindWithTag("Manager");
		
		// Only the instance on the object named btnCancel logs the exit event and enables the
		// sub-menu background, and only the one named btn_Restart asks for the level-end ad.
		if(this.name.Equals("btnCancel"))
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:LevelExitStart");
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();		
		}
		
		
		if(this.name.Equals("btn_Restart"))
		{
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		}
		
		// Every instance pauses and mutes in Start, skipping channels already off by preference;
		// the exit paths below re-apply both preferences.
		Variables.isPaused=true;
		
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.MuteSound();
		}
		
		if(UserPrefs.isMusic)
		{
			SingeltonBase<SoundManager>.Instance.MuteMusic();
		}
	}
	
	
	public void onHomeBtnClick()
	{
		// Sound and music are set from the current preferences rather than simply unmuted, so a
		// toggle made with SetSound or SetMusic while paused takes effect on leaving: with isSound
		// turned off during the pause, sound stays muted.
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteSound();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteSound();
		}
		
		if(UserPrefs.isMusic)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteMusic();
		}
		
		// Time.timeScale persists across scene loads, so it is reset before going to the menu.
		Time.timeScale=1f;
		Variables.isPaused=false;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
		                               GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
		
	}
	
	public void onRetryBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteSound();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteSound();
		}
		if(UserPrefs.isMusic)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteMusic();
		}
		Instantiate(Resources.Load("uGUIMenus/Loading"));
		Time.timeScale=1f;
		Variables.isPaused=false;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		// setMissionType runs here in every mode, before the state moves to LOADING and
		// MenuManager's LoadScene(1) coroutine starts on this component.
		refObj.setMissionType();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
		                               GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));
	}
	public void onNextBtnClick()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteSound();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteSound();
		}
		if(UserPrefs.isMusic)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteMusic();
		}
		// Re-runs the fade, then returns to the main menu in the same way as onHomeBtnClick.
		fadeInOut.CrossFade (Text,Images, 1f,0.5f);
		Time.timeScale=1f;
		Variables.isPaused=false;
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
		                               GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
	}
	
	/// <summary>
	/// Resumes play without a scene load. It restores audio by preference, time scale and isPaused,
	/// shows the HUD again and destroys the object tagged LevelExit.
	/// </summary>
	public void BtnOnClose()
	{
		if(UserPrefs.isSound)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteSound();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteSound();
		}
		if(UserPrefs.isMusic)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		else
		{
			SingeltonBase<SoundManager>.Instance.MuteMusic();
		}
		Time.timeScale=1f;
		
		Variables.isPaused=false;
		
		refObj.ShowHudAndControls(true,1f);
		Destroy(GameObject.FindWithTag("LevelExit"));
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
		                               GameManager.GameState.GAMEPLAY);
	}
	
	/// <summary>
	/// Toggles the sound preference, swaps the button sprite and saves; the mute state itself
	/// changes only when the panel is left.
	/// </summary>
	public void SetSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if(UserPrefs.isSound)
		{
			UserPrefs.isSound=false;
			btnSound.GetComponent<Image>().sprite= references.GetSprite("sound-off");
		}
		else
		{
			UserPrefs.isSound=true;
			btnSound.GetComponent<Image>().sprite= references.GetSprite("sound-on");
		}
		UserPrefs.Save();
	}
	
	/// <summary>
	/// Same toggle for music; while paused, music stays muted until an exit path re-applies the
	/// preference.
	/// </summary>
	public void SetMusic()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if(UserPrefs.isMusic)
		{
			UserPrefs.isMusic=false;
			btnMusic.GetComponent<Image>().sprite= references.GetSprite("music-off");
		}
		else
		{
			UserPrefs.isMusic=true;
			btnMusic.GetComponent<Image>().sprite= references.GetSprite("music-on");
		}
		UserPrefs.Save();
	}
	
	public void BtnOnClick()
	{
		if(UserPrefs.isSound) 
		{ 			SingeltonBase<SoundManager>.Instance.UnMuteSound();		} 		
		else
		{			SingeltonBase<SoundManager>.Instance.MuteSound();		}
		if(UserPrefs.isMusic)
		{			SingeltonBase<SoundManager>.Instance.UnMuteMusic();		}
		else
		{			SingeltonBase<SoundManager>.Instance.MuteMusic();		}
		
		// Branches on this object's name. btn_Resume and No_Btn both resume play, and they also
		// set the MainPanel animator's GoBack flag before the panel object is destroyed.
		if(name.Equals("btn_Resume")||name.Equals("No_Btn"))
		{
			Time.timeScale=1f;
			
			Variables.isPaused=false;
			MainPanel.SetBool("GoBack",true);
			refObj.ShowHudAndControls(true,1f);
			Destroy(GameObject.FindWithTag("LevelExit"));
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
			                               GameManager.GameState.GAMEPLAY);
		}
		else if(name.Equals("btn_Restart"))
		{
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			
			Time.timeScale=1f;
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			Variables.isPaused=false;
			
			
			// Application.LoadLevel completes after the current frame, so the state change and
			// setMissionType after it still run in this scene.
			Application.LoadLevel("FuriousLionAttack");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
			                               GameManager.GameState.GAMEPLAY);
			refObj.setMissionType();
		}
		else if(name.Equals("btn_Home"))
		{
			
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			
			Variables.isPaused=false;
			
			Destroy(GameObject.FindWithTag("LevelExit"));
			
			// Unfreezes and resumes through the manager's PauseResume before leaving, and clears
			// the sound state to NONE before the click and MAINMENU state are set.
			manager.GetComponent<PauseResume>().UnFreeze();
			manager.GetComponent<PauseResume>().resumeGame();
			
			Time.timeScale=1f;
			
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			
			Application.LoadLevel("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,
			                               GameManager.GameState.MAINMENU);
		}
		else if(name.Equals("btn_LevelSelection"))
		{
			// Only resets time scale and switches GameManager to MAINMENU; no scene is loaded and
			// isPaused keeps its value.
			Time.timeScale=1f;
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
		}
	}
	
	
	
	
	
	public void TiltSensitivityChanged()
	{
		
		// A Unity Scrollbar value lies between 0 and 1, so turnSpeed is set in that range: a bar
		// at its midpoint gives 0.5.
		refObj.Player.GetComponent<PlayerController>().turnSpeed =  TiltSensitivityBar.value;
		
	}
	public void CrossFadeAlpha()
	{
	}
}
