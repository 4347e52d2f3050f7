/*
 * Drives the gameplay HUD: it shows and fades the loading overlay, pauses the game, cycles camera
 * angles, starts attack animations, and keeps the player and enemy health bars. Awake grabs the
 * loading overlay's images and texts while the overlay is forced active, and Start collects the
 * HUD's own graphics and the scene managers. One second later DisbaleAfterSec fades the overlay
 * and destroys it. Player damage flows through reduceHealth, which at empty health ends the level
 * once, by mode, guarded by the gameOver flag, while the enemy-bar methods keep
 * Variables.isEnemyHealthBarShowing in step with the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EventHandler : MonoBehaviour
{
	/// <summary>
	/// Sprites picked by enemy tag in showEnemyHealthBarBG, which reads indexes 0 to 6, so seven
	/// are needed.
	/// </summary>
	public Sprite[] enemyImages;

	private PreviewingLevels previewingLevels;
	private GameObject player;
	
	private Animator playerAnimator;

	[SerializeField]
	public GameObject LoadingImage;
	
	public Image staminaBar;
	public Image speedBar;
	
	public GameObject landAttackBtn;
	
	private bool snapshotTaken=false;
	private int adsStatus;
	private Refrences refrencesObj;
	
	[HideInInspector]
	public bool isFastBtnPressed=false;
	
	[HideInInspector]
	public bool isSlowBtnPressed=false;
	
	[HideInInspector]
	public bool isAttackBtnPressed=false;
	
	private int isEventFired=0;
	private float originalSpeedBarFillAmount;
	private float staminaDecreaseFactor=0.0f;
	private float staminaIncreaseFactor=0.0f;
	
	private float speedDecreaseFactor=0.04f;
	private float speedIncreaseFactor=0.04f;
	private float normalStaminaIncreaseFactor=0.008f;
	
	bool isAttackBtnManipulated=false;
	
	public float originalSpeed;
	public float fastBtnSpeed;
	public float slowBtnSpeed;
	
	[HideInInspector]
	public bool canUsePushBtn=true;
	
	[HideInInspector]
	public bool canUsePullBtn=true;

	public GameObject SpeedUpPopUp;
	public GameObject SpeedDown;
	public GameObject StaminaSpeed;
	
	public CanvasGroup enemyHealthPanel;
	public Image enemyHealthBar;
	public Image enemyHealthBarBG;

	public GameObject fullBloodScreen;
	public Image playerHealthBar;
	
	private Image[] LoadingImages;
	
	private GrabLogic grabObj;
	
	
	private Text[] LoadingText;
	
	private FadeInOut fadeInOut;
	
	[HideInInspector]
	public Image[] Images;
	
	[HideInInspector]
	public Text[] Text;
	private GameObject[] bear;
	private GameObject[] wolf;
	private GameObject[] shooter;
	private GameOverManager gameOverManager;
	/// <summary>
	/// Set when the player's health first reaches zero, so the death handling in reduceHealth runs
	/// a single time.
	/// </summary>
	private bool gameOver=false;
	private int randomNumber;
	
	void Awake()
	{
		previewingLevels= GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
		
		// The overlay is activated first because GetComponentsInChildren without includeInactive
		// finds nothing under an inactive object.
		LoadingImage.SetActive(true);
		
		LoadingImages=LoadingImage.GetComponentsInChildren<Image>();
		LoadingText = LoadingImage.GetComponentsInChildren<Text>();
		fadeInOut = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
		
		// Starts the enemy panel at alpha 0 and clears the shared showing flag.
		hideEnemyHealthBar();
	}
	
	
	
	
	// Use this for initialization
	void Start () {
	
		// Restores normal time, since OnPauseClick leaves timeScale at 0.
		Time.timeScale = 1.0f;
		Images = GetComponentsInChildren<Image>();
		Text = GetComponentsInChildren<Text>();
		
		fadeInOut.CrossFade(Text,Images, 0.0f, 0.0f);
		
		refrencesObj= GameObject.FindWithTag("Manager").GetComponent<Refrences>();
		gameOverManager= GameObject.FindWithTag ("Manager").GetComponent<GameOverManager>();
		
		player=GameObject.FindWithTag("Player");
		playerAnimator=player.GetComponent<Animator>();
		
		grabObj=player.GetComponentInChildren<GrabLogic>();
		
		// Runs after one second of scaled time, so a pause before then delays removal of the
		// loading overlay.
		Invoke("DisbaleAfterSec",1.0f);
	}
	private void getPlayer()
	{
		player=GameObject.FindWithTag("Player");
		
		if(Constants.HorseIndex==0)
		{
			// The speed stat divided by 11 gives the bar fill; for example, a speed of 5.5 fills
			// half the bar.
			originalSpeedBarFillAmount=UserPrefs.Item1Speed/11.0f;
			staminaDecreaseFactor=0.1f/UserPrefs.Item1Stamina;
			staminaIncreaseFactor=UserPrefs.Item1Stamina/100;
		}
		
		else if(Constants.HorseIndex==1)
		{
			originalSpeedBarFillAmount=UserPrefs.Item2Speed/11.0f;
			staminaDecreaseFactor=0.1f/UserPrefs.Item2Stamina;
			staminaIncreaseFactor=UserPrefs.Item2Stamina/100;
		}
		
		else if(Constants.HorseIndex==2)
		{
			originalSpeedBarFillAmount=UserPrefs.Item3Speed/11.0f;
			staminaDecreaseFactor=0.1f/UserPrefs.Item3Stamina;
			staminaIncreaseFactor=UserPrefs.Item3Stamina/100;
			
		}
		
		else if(Constants.HorseIndex==3)
		{
			originalSpeedBarFillAmount=UserPrefs.Item4Speed/11.0f;
			staminaDecreaseFactor=0.1f/UserPrefs.Item4Stamina;
			staminaIncreaseFactor=UserPrefs.Item4Stamina/100;
		}
		
		else if(Constants.HorseIndex==4)
		{
			originalSpeedBarFillAmount=UserPrefs.Item5Speed/11.0f;
			staminaDecreaseFactor=0.1f/UserPrefs.Item5Stamina;
			staminaIncreaseFactor=UserPrefs.Item5Stamina/100;
		}
		
		// Replaces the per-horse value set above with 0.02, whatever the horse index.
		staminaIncreaseFactor=0.02f;
		
		// For example, originalSpeed 10 gives 14 for the fast button and 7 for the slow one.
		fastBtnSpeed= originalSpeed + 4.0f;
		slowBtnSpeed= originalSpeed - 3.0f;
		
		staminaBar.fillAmount=1.0f;
		speedBar.fillAmount=originalSpeedBarFillAmount;
	}
	
	void DisbaleAfterSec()
	{
		fadeInOut.CrossFade(LoadingText,LoadingImages,0.0f,0.5f);
		
		// The 0.6 s delay runs just past the 0.5 passed to CrossFade, so the overlay is removed
		// after that fade.
		Destroy(LoadingImage,0.6f);
	}
	/// <summary>
	/// Raises panel alpha from 0 to 1 over half a second: speed is 2, so time climbs from 0 to 1 as
	/// 0.5 s of deltaTime adds up.
	/// </summary>
	IEnumerator FadeIn(CanvasGroup panel)
	{
		float startAlpha = 0.0f;
		float endAlpha = 1.0f;
		float duration = 0.5f;
		float speed = 1.0f / duration;
		float time = 0.0f;
		while(time < 1.0f)
		{
			panel.alpha =Mathf.Lerp(startAlpha, endAlpha, time);
			yield return new WaitForFixedUpdate();
			time += Time.deltaTime * speed;
		}
		// The loop exits with time at or past 1 without writing that last value, so the end alpha
		// is set here.
		panel.alpha = 1.0f;
	}
	
	// Fade a panel out.
	IEnumerator FadeOut(CanvasGroup panel)
	{
		float startAlpha = 1.0f;
		float endAlpha = 0.0f;
		float duration = 0.5f;
		float speed = 1.0f / duration;
		float time = 0.0f;
		while(time < 1.0f)
		{
			panel.alpha = Mathf.Lerp(startAlpha, endAlpha, time);
			yield return new WaitForFixedUpdate();
			time += Time.deltaTime * speed;
		}
		// As in FadeIn, the final alpha is written after the loop because the last step
		// overshoots.
		panel.alpha = 0.0f;
	}
	public void OnPauseClick ()
	{
		fadeInOut.CrossFade (Text, Images, 0.0f, 0.5f);
		
		// Freezes scaled time, which also holds pending Invoke calls until timeScale is restored.
		Time.timeScale = 0;
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.PAUSEMENU);
		
		SingeltonBase<AdsManager>.Instance.DisplayAd();
	}
	
	public void OnCameraBtnClick()
	{
		
		int cameraControl=UserPrefs.currentCameraControl;
		cameraControl= cameraControl+1;
		
		// Cycles 1 through 8: 8 becomes 9 and wraps to 1, and a stored 0 or negative value also
		// restarts at 1.
		if(cameraControl>8 || cameraControl<1)
		{
			cameraControl=1;
		}

		UserPrefs.currentCameraControl=cameraControl;
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		
		Camera.main.GetComponent<SmoothFollow>().SetCameraAngle();
	}
	
	public void onAttackBtnPress()
	{
		// Random.Range with int bounds excludes the upper one, so Number is 1, 2 or 3.
		randomNumber=Random.Range(1,4);
		
		playerAnimator.SetInteger("Number",randomNumber);
		
		playerAnimator.SetBool("Jump",true);
		
		grabObj.AttackAccomplished=true;
		
		grabObj.allowToAttackAgain=false;
		
	}
	
	public void showEnemyHealthBar(float health)
	{
		Variables.isEnemyHealthBarShowing=true;
		enemyHealthPanel.alpha=1.0f;
		// health is used directly as the fill, so callers pass a fraction from 0 to 1.
		enemyHealthBar.fillAmount=health;
	}
	
	public void showEnemyHealthBarBG(string tag)
	{
		// An unknown tag leaves the previous background sprite in place.
		if(tag.Equals("Human"))
		{
			enemyHealthBarBG.sprite=enemyImages[0];
		}
		
		else if(tag.Equals("Wolf"))
		{
			enemyHealthBarBG.sprite=enemyImages[1];
		}
		
		else if(tag.Equals("Bear"))
		{
			enemyHealthBarBG.sprite=enemyImages[2];
		}
		
		else if(tag.Equals("Rabbit"))
		{
			enemyHealthBarBG.sprite=enemyImages[3];
		}
		
		else if(tag.Equals("Stag"))
		{
			enemyHealthBarBG.sprite=enemyImages[4];
		}
		
		
		else if(tag.Equals("Soldier"))
		{
			enemyHealthBarBG.sprite=enemyImages[5];
		}
		
		else if(tag.Equals("Fox"))
		{
			enemyHealthBarBG.sprite=enemyImages[6];
		}
		

	}
	
	public void hideEnemyHealthBar()
	{
		Variables.isEnemyHealthBarShowing=false;
		enemyHealthPanel.alpha=0.0f;
	}
	
	public void setEnemyHealth(int currentHealth,int totalHealth)
	{
		// The cast makes the division floating point: 30 of 120 gives 0.25 rather than the integer
		// result 0.
		enemyHealthBar.fillAmount=(float)currentHealth/totalHealth;
	}
	
	public void reduceHealth(float healthDecrement)
	{
		// Image clamps fillAmount to 0–1, so repeated damage settles at 0 and the <= 0 tests below
		// can match.
		playerHealthBar.fillAmount-=healthDecrement;
		
		// Elimination mode fails the level and free mode completes it; in any other mode an empty
		// bar changes nothing else here.
		if(playerHealthBar.fillAmount<=0 && !gameOver && Variables.currentModeType == Variables.ModeType.ELIMINATION)
		{
			gameOver=true;
			playerDeathEffect();
			gameOverManager.LevelFail();

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
			refrencesObj.ShowHudAndControls (false, 0.0f);
			MenuManager.Avaliable = false;
			Variables.isLevelComplete=true;
		}
		
		else if(playerHealthBar.fillAmount<=0 && !gameOver && Variables.currentModeType == Variables.ModeType.FREEMODE)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:FreeModeEnded");
			playerDeathEffect();
			gameOverManager.LevelComplete();
			gameOver=true;
			refrencesObj.ShowHudAndControls (false, 0.0f);
			MenuManager.Avaliable = false;

            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
			Variables.isLevelComplete=true;
			
		}
	
	}
	
	public void IncreaseHealth(float healthIncrement)
	{
		playerHealthBar.fillAmount+=healthIncrement;
	}
	
	private void ShowAd ()
	{
		
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd ();

	}
	private void setIsAttackBtnManipulated()
	{
		isAttackBtnManipulated=false;
	}
	
	private void playerDeathEffect()
	{
		// The blood overlay is shown at alpha 0 at once, then playerDeathEffectEnabled fades it to
		// full over 2 s after a 0.1 s delay; ignoreTimeScale keeps that fade running while time is
		// frozen.
		fullBloodScreen.SetActive(true);
		fullBloodScreen.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.0f, true);
		
		Invoke("playerDeathEffectEnabled",0.1f);
		
	}
	
	private void playerDeathEffectEnabled()
	{
		fullBloodScreen.GetComponent<Image>().CrossFadeAlpha(1.0f, 2.0f, true);
	}
}
