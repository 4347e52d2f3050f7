/*
 * Drives the main menu by preparing saved level progress, filling each level's star meter and
 * fading the menu in through the FadeInOut component found on the object tagged Referrer. Each
 * button handler logs a design event, plays a click through GameManager's sound state, and then
 * switches menus, opens an external page or requests a rewarded video ad. Free mode stays locked,
 * with its lock image shown, until the first entry of UserPrefs.unlockLevelsArrays exceeds 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuListener : MonoBehaviour
{
    /// <summary>
    /// Images and Text are filled in Awake from every child, so the Inspector does not set them,
    /// and both arrays are passed together to each cross-fade.
    /// </summary>
    [HideInInspector]
    public Image[] Images;
    [HideInInspector]
    public Text[] Text;
    private FadeInOut fadeInOut;
    /// <summary>
    /// One star meter per level, read by index against UserPrefs.LevelsStars, so LevelsStars must
    /// be at least as long as this array.
    /// </summary>
    public Image[] BrightStarsForAllLevels;
    //Lock System
    public Image freemode_lock_image;
    /// <summary>
    /// These are the fill fractions for one, two and three stars, so a level with 2 stars shows its
    /// meter 0.649 full.
    /// </summary>
    private float OneStarValue = 0.354f;
    private float TwoStarValue = 0.649f;
    private float ThreeStarValue = 1.0f;


    void Awake()
    {
        // The Level1Stars key shows whether level progress was ever stored. On first run nothing
        // is loaded and the current UserPrefs values are saved. Otherwise the stored values are
        // loaded and then written back.
        if (!PlayerPrefs.HasKey("Level1Stars"))
        {
            UserPrefs.LevelsPrefsSave();
        }
        else
        {
            UserPrefs.LevelsPrefsLoad();
            UserPrefs.LevelsPrefsSave();
        }

        // Stars are applied after the load above so the meters reflect saved progress rather than
        // defaults.
        ApplyStarValues();

        SoundManager.Instance.stopRunSound();

        GAManager.Instance.LogDesignEvent("MainMenu:Start");
        // Children are gathered before the fades because CrossFade receives these arrays.
        this.Images = this.GetComponentsInChildren<Image>();
        this.Text = this.GetComponentsInChildren<Text>();
        this.fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
        this.fadeInOut.CrossFade(this.Text, this.Images, 0.0f, 0.0f);
        this.fadeInOut.CrossFade(this.Text, this.Images, 1f, 0.0f);

        // A first unlock entry of 7 or more unlocks free mode, the same threshold as
        // onFreeModeBtnClick.
        if (UserPrefs.unlockLevelsArrays[0] > 6)
            freemode_lock_image.enabled = false;

    }

    private void SetActiveSplash()
    {
    }

    void Start()
    {
    }
    public void onFreeModeBtnClick()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:FreeMode");
        // The sound state is set to the click and then back to NONE, the same pair used by the
        // free coins handler.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
        //Lock System Unlock After 7 Mission Completed
        if (UserPrefs.unlockLevelsArrays[0] > 6)
        {
            Variables.currentModeType = Variables.ModeType.FREEMODE;
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        }
        else
        {
            // Below the threshold the mode is left unchanged, and the ad confirmation prefab is
            // loaded from Resources and spawned instead.
            Instantiate(Resources.Load("uGUIMenus/VideoAdConfirmation"));
        }
    }

    public void onFreeCoinsBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);

        // All ad source flags are cleared before one is set, so exactly one source flag is true
        // when the ad is requested.
        setVideoAdVariables();
        Variables.isFreeCoinsBtnSource = true;
        UnityAdsHelper.ShowAd("rewardedVideoZone");
    }

    public void onMoreGamesBtnClick()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:MoreGames");
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        MoreGames();
    }

    public void onTwitterBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        GAManager.Instance.LogDesignEvent("MainMenu:Twitter");
        ShowTwitter();
    }

    public void onFacebookBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        GAManager.Instance.LogDesignEvent("MainMenu:Facebook");
        ShowFacebook();
    }

    public void onPlayBtnClick()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Play");
        // Play sets the game state to vehicle selection before switching, whereas free mode sets
        // the mode type instead.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
    }

    public void onSettingsBtnClick()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Settings");
        ShowSettingMenu();
    }

    public void ShowFacebook()
    {
        // The fan flag is set when the page is requested, regardless of what the user does there.
        UserPrefs.isFbFan = true;
        Application.OpenURL("http://www.facebook.com/examplestudiopage");
    }

    public void ShowTwitter()
    {
        UserPrefs.isTwitterAnnouncer  = true;
        Application.OpenURL("http://www.twitter.com/Brilaro");
    }

    public void ShowSettingMenu()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSETTINGS);
    }

    public void MoreGames()
    {
        // The isAmazonBuild flag chooses which store's developer listing opens.
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?s=com.brilaro");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Brilaro");
        }
    }

    void setVideoAdVariables()
    {
        Variables.isFreeModeBtnSource = false;
        Variables.isPlayerUnlockBtnSource = false;
        Variables.isFreeCoinsBtnSource = false;
        Variables.isLevelUnlockBtnFreeSource = false;
    }

    /// <summary>
    /// The run sound is stopped every frame, not just once in Awake, so a run sound started later
    /// is still silenced while this menu is active.
    /// </summary>
    void Update()
    {
        SoundManager.Instance.stopRunSound();
    }

    void ApplyStarValues()
    {
        // A star count outside 0 to 3 matches no branch, and that meter keeps its current fill.
        for (int i = 0; i < BrightStarsForAllLevels.Length; i++)
        {
            if (UserPrefs.LevelsStars[i] == 0)
            {
                BrightStarsForAllLevels[i].fillAmount = 0f;
            }
            else if (UserPrefs.LevelsStars[i] == 1)
            {
                 BrightStarsForAllLevels[i].fillAmount = OneStarValue;
            }
            else if (UserPrefs.LevelsStars[i] == 2)
            {
                 BrightStarsForAllLevels[i].fillAmount = TwoStarValue;
            }
            else if (UserPrefs.LevelsStars[i] == 3)
            {
                BrightStarsForAllLevels[i].fillAmount = ThreeStarValue;
            }
        }
    }
}
