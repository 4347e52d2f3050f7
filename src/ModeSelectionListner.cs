/*
 * Runs the mode selection screen. On Start it shows the coin total and hides the lock image when
 * free mode is open. Its buttons store career or free mode in Variables and then ask MenuManager
 * for the next menu. Free mode opens when the first unlock entry exceeds 6 or
 * Variables.freeModeEnabled is set; otherwise the video ad confirmation prefab is spawned. The
 * social, store and settings handlers take the same steps as the main menu's.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectionListner : MonoBehaviour
{
    MenuManager menuManager;
    public Text cashText;
    public Image lockImage;
    void Start()
    {
        menuManager = FindObjectOfType<MenuManager>();
        // Concatenating with an empty string turns the coin count into text.
        cashText.text = string.Empty + UserPrefs.totalCoins;
        if (UserPrefs.unlockLevelsArrays[0] > 6 || Variables.freeModeEnabled)
            lockImage.enabled = false;
    }

    void Update()
    {
    }

    public void onFreeModeBtnClick()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:FreeMode");
        //Lock System Unlock After 7 Mission Completed
        if (UserPrefs.unlockLevelsArrays[0] > 6 || Variables.freeModeEnabled )
        {
            // The mode is stored before the menu switch, the same order CareerModeButton uses.
            Variables.currentModeType = Variables.ModeType.FREEMODE;
            SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        }
        else
        {
            Instantiate(Resources.Load("uGUIMenus/VideoAdConfirmation"));
        }
    }

    public void CareerModeButton()
    {
        Variables.currentModeType = Variables.ModeType.CAREERMODE;
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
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
    /// <summary>
    /// The store listing is chosen by the isAmazonBuild flag.
    /// </summary>
    public void MoreGames()
    {
        if (UserPrefs.isAmazonBuild)
        {
            Application.OpenURL("amzn://apps/android?s=com.brilaro");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Brilaro");
        }
    }
    public void ShowTwitter()
    {
        // The flag is set at the moment the page is requested.
        UserPrefs.isTwitterAnnouncer = true;
        Application.OpenURL("http://www.twitter.com/Brilaro");
    }

    public void ShowFacebook()
    {
        UserPrefs.isFbFan = true;
        Application.OpenURL("http://www.facebook.com/examplestudiopage");
    }
    public void onSettingsBtnClick()
    {
        GAManager.Instance.LogDesignEvent("MainMenu:Settings");
        ShowSettingMenu();
    }

    public void ShowSettingMenu()
    {
        // The click sound and the switch to level settings go through a single ChangeState call.
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
    }
}
