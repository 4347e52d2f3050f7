/*
 * The same script can sit on several player selection buttons and branches on its GameObject's
 * name. On Start each copy binds its canvas to the main camera and finds the coin label, stat bar
 * panels, unlock button and lock overlay by name or tag. It then makes sure a Referrer object
 * exists and calls SetStats for the saved player. SetStats shows or hides the unlock button and
 * lock overlay from that player's unlock flag, and resets all ten attack and health bars to the
 * disable sprite. BtnOnClick plays a click and moves to the next menu, the previous menu or the
 * store.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerSelectionListener : MonoBehaviour
{
    private GameObject moreGamesLabel;
    private GameObject levelLabel;
    private GameObject coinsLabel;
    private GameObject[] lionsArray;
    private PlayerSelectionCamera moveCamera;
    private CanvasGroup unlockCG;
    private CanvasGroup lockCG;
    private GameObject healthBarPanel;
    private GameObject attackBarPanel;
    private GameObject wolfPrice;
    private GameObject wolfName;
    private GameObject wolfDesc;
    private GameObject unlockBtn;
    private ReferenceScript references;
    private static bool isDisable = false;


    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
        // btn_Unlock starts hidden and unclickable, and SetStats at the end of Start shows it
        // again if the player is locked.
        if (name.Equals("btn_Unlock"))
        {
            unlockCG = GetComponent<CanvasGroup>();
            unlockCG.alpha = 0f;
            unlockCG.interactable = false;
            unlockCG.blocksRaycasts = false;
        }
        coinsLabel = GameObject.FindWithTag("lbl_CoinsSelectionMenu");
        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

        attackBarPanel = GameObject.Find("AttackBarPanel"); // panel of attack bars
        healthBarPanel = GameObject.Find("HealthBarPanel"); //panel of health bars
        unlockBtn = GameObject.Find("btn_Unlock");
        wolfPrice = GameObject.FindWithTag("lbl_WolfPrice");
        wolfName = GameObject.FindWithTag("WolfName");
        wolfDesc = GameObject.FindWithTag("lbl_WolfDescription");
        // When no Referrer exists, one is spawned from Resources so the sprite lookups in SetStats
        // have a source.
        if (GameObject.FindWithTag("Referrer") == null)
        {
            GameObject referenceObject = (GameObject)Instantiate(Resources.Load("Referrer"));
            references = referenceObject.GetComponent<ReferenceScript>();
        }
        else
            references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();

        // unlockCG is taken from the object found as btn_Unlock, so every copy of the script, not
        // only the unlock button, can toggle it.
        unlockCG = unlockBtn.GetComponent<CanvasGroup>();

        lockCG = GameObject.FindWithTag("lock_SelectionMenu").GetComponent<CanvasGroup>();
        SetStats(UserPrefs.playerID);
    }

    public void BtnOnClick()
    {
        Debug.Log(this);
        if (name.Equals("btn_Play"))
        {
            // Play does nothing, with no sound, while the selected player is still locked.
            if (!UserPrefs.playerUnlockArray[UserPrefs.playerID])
            {
                return;
            }
            else
            {
                GAManager.Instance.LogDesignEvent("PlayerSelection:Play");
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
                SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
            }
        }
        else if (name.Equals("btn_Back"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
            SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
        }
        else if (name.Equals("btn_Store"))
        {
            GAManager.Instance.LogDesignEvent("PlayerSelection:Store");
            // The selection menu object is destroyed before the state changes to STORE.
            Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
        }
        else if (name.Equals("btn_Unlock"))
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        }
    }

    void PurchasePackage(int requiredCoins)
    {
    }

    public void SetStats(int index)
    {
        // Alpha, interactable and blocksRaycasts change together so a hidden group is also
        // unclickable. For example, an unlocked player hides both the unlock button and the lock
        // overlay.
        if (UserPrefs.playerUnlockArray[index])
        {
            unlockCG.alpha = 0f;
            unlockCG.interactable = false;
            unlockCG.blocksRaycasts = false;

            lockCG.alpha = 0f;
            lockCG.interactable = false;
            lockCG.blocksRaycasts = false;
        }
        else
        {
            unlockCG.alpha = 1f;
            unlockCG.interactable = true;
            unlockCG.blocksRaycasts = true;

            lockCG.alpha = 1f;
            lockCG.interactable = true;
            lockCG.blocksRaycasts = true;
        }

        // Children must be named WolfAttackbar_1 through WolfAttackbar_10; Find returns null for a
        // missing one and the .gameObject access then throws.
        for (int i = 1; i <= 10; i++)
        {
            GameObject attackbar = attackBarPanel.transform.Find("WolfAttackbar_" + i.ToString()).gameObject;
            attackbar.GetComponent<Image>().sprite = references.GetSprite("disable");
        }

        // The health bars follow the same rule with the names WolfHealthbar_1 through
        // WolfHealthbar_10.
        for (int i = 1; i <= 10; i++)
        {
            GameObject healthbar = healthBarPanel.transform.Find("WolfHealthbar_" + i.ToString()).gameObject;
            healthbar.GetComponent<Image>().sprite = references.GetSprite("disable");
        }
    }

    private void UpdateCoins()
    {
        // The coin label is refreshed from the current UserPrefs.totalCoins.
        coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
    }
}
