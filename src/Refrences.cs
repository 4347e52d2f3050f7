/*
 * Holds the scene-wide references for a level and drives its mission count, HUD and level-complete
 * sequence. Awake sets the mission count and level type from the episode and level indices, then
 * fills the path-point arrays from their parent transforms. Start finds the camera, manager, HUD
 * and player components by tag, and the later public calls rely on them. ShowTargetsCount
 * refreshes the target counter, and HumansRunningMode tells each tagged human's AI to run from the
 * player. LevelCompleted hides the HUD and controls, then uses timed Invokes to stop the camera
 * follow, fire the player's breath attack and open the completion menu.
 */
using UnityEngine;
using System.Collections;
using RAIN.Action;
using RAIN.Perception;
using System;
using RAIN.Sensors.Proximity;
using RAIN.Core;
using UnityEngine.UI;

public class Refrences : MonoBehaviour
{

	//following all refrences are getting transforms of different living creatures different paths

    [HideInInspector]
	public GameObject Player;
    /// <summary>
    /// Found on the Player object in Start.
    /// </summary>
    PlayerController playerBody;

    /// <summary>
    /// Each path array holds the direct children of its matching parent transform, in hierarchy
    /// order. GettingPathParents fills them in Awake, so they are ready before any Start runs.
    /// </summary>
    [HideInInspector]
    public Transform[] HumanPath1;
    public Transform HumanPath1Parent;
    [HideInInspector]
    public Transform[] HumanPath2;
    public Transform HumanPath2Parent;
    [HideInInspector]
    public Transform[] HumanPath3;
    public Transform HumanPath3Parent;
    [HideInInspector]
    public Transform[] AnimalPath1;
    public Transform AnimalPath1Parent;
    [HideInInspector]
    public Transform[] AnimalPath2;
    public Transform AnimalPath2Parent;
    [HideInInspector]
    public Transform[] AnimalPath3;
    public Transform AnimalPath3Parent;
    [HideInInspector]
    public Transform[] AnimalPath4;
    public Transform AnimalPath4Parent;

    /// <summary>
    /// Start replaces both death positions with children of the Player object found by name, so a
    /// value set in the inspector does not survive.
    /// </summary>
    [HideInInspector]
    public Transform humanPositionAfterDeath;
    public Transform animalPositionAfterDeath;
    public GameObject bloodEffect;

    public CanvasGroup HudCanvas;//add in editor for screen effects any gameobject
    public Text targetCountText;
    public Image PlayerBlood;

    /// <summary>
    /// Set only by LevelCompleted.
    /// </summary>
    [HideInInspector]
    public bool LevelComplete = false;

    public Text targetReminderText;

    /// <summary>
    /// AllHumans and AllHumansAI are parallel: index i of AllHumansAI is the AIRig found under
    /// AllHumans[i].
    /// </summary>
    GameObject[] AllHumans;
    AIRig[] AllHumansAI;

    public EventHandler handler;


    PreviewingLevels previewingLevels;
    FadeInOut fadeInOut;
    SmoothFollow smoothFollow;
    StarsPerLevel starsPerLevel;

    LevelsDevelopment levelsDevelopObj;

    /// <summary>
    /// Episode is used 1-based and level 0-based as table indices. For example, episode 1 and level
    /// 3 read Constants.totalFoodPerLevel[0, 3]. In free mode there is no target, so the count
    /// starts at 0 and setMissionType is not called.
    /// </summary>
    void Awake() //sets the mission count and collects the path points of the living creatures
    {
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
            Variables.currentMissionCount = 0;
        else
        {
            Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1,UserPrefs.currentLevel];
            setMissionType();
        }
        Variables.isLevelComplete = false;
        GettingPathParents();
    }

    // Use this for initialization
    void Start()
    {                                   //these Start function is used to call all the refrences to different variables 
        // A zero-duration fade hides the blood overlay at once. HideBlood later fades it out again
        // the same way after it has been shown.
        this.PlayerBlood.CrossFadeAlpha(0.0f, 0.0f, true);
        smoothFollow = GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>();
        fadeInOut = GameObject.FindWithTag("Manager").GetComponent<FadeInOut>();
        this.levelsDevelopObj = GameObject.FindWithTag("Manager").GetComponent<LevelsDevelopment>();
        previewingLevels = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
        // The inspector value wins; the Hud-tagged object is searched only when none was assigned.
        if (!handler)
        {
            this.handler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        }

        starsPerLevel = GameObject.FindWithTag("Manager").GetComponent<StarsPerLevel>();



        this.Player = GameObject.FindWithTag("Player");
        playerBody = this.Player.GetComponent<PlayerController>();

        this.humanPositionAfterDeath = this.Player.transform.FindChild("HumansPositionAfterAttack");
        this.animalPositionAfterDeath = this.Player.transform.FindChild("AnimalsPositionAfterAttack");

        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            targetCountText.text = "0";
        }
        // In free mode this writes the same "0" again, because the mission count was set to 0 in
        // Awake.
        ShowTargetsCount();

        // Humans present now are collected here; HumansRunningMode collects them again, so the
        // humans that the level spawns later are in AllHumansAI too.
        if (GameObject.FindWithTag("Human"))
            GettingHumans();
    }

    /// <summary>
    /// The arrays are rebuilt from scratch on each call, so humans that have been destroyed drop
    /// out and newly spawned ones are picked up.
    /// </summary>
    void GettingHumans()
    {
        AllHumans = GameObject.FindGameObjectsWithTag("Human");
        AllHumansAI = new AIRig[AllHumans.Length];
        for (int i = 0; i < AllHumans.Length; i++)
        {
            AllHumansAI[i] = AllHumans[i].GetComponentInChildren<AIRig>();
        }
    }

    /// <summary>
    /// Writes the player object under the "Run" key into each AI's working memory. This uses the
    /// list as it stands at the moment of the call.
    /// </summary>
    public void HumansRunningMode()
    {
        GettingHumans();
        for (int i = 0; i < AllHumansAI.Length; i++)
        {
            AllHumansAI[i].AI.WorkingMemory.SetItem<GameObject>("Run", Player);
        }
    }

    /// <summary>
    /// In level mode the radar follows value as well. The HUD text and images fade to alpha over 1
    /// second, while the joystick visuals and its input component switch at once.
    /// </summary>
    public void ShowHudAndControls(bool value, float alpha)
    {

        if (Variables.currentModeType == Variables.ModeType.LEVELMODE)
            Camera.main.GetComponent<Radar>().enabled = value;

        fadeInOut.CrossFade(this.handler.Text, this.handler.Images, alpha, 1f);
        previewingLevels.joystickBackground.enabled = value;
        previewingLevels.joystickCursor.enabled = value;
        previewingLevels.Joystick.GetComponent<EasyMobileJoystick>().enabled = value;
    }

    /// <summary>
    /// Allocates a new array sized to Parent.childCount and returns it, so the caller must store
    /// the result. A parent with no children yields an empty array.
    /// </summary>
    public Transform[] GetPoints(Transform Parent, Transform[] childs)
    {
        childs = new Transform[Parent.childCount];
        for (int i = 0; i < Parent.childCount; i++)
        {
            childs[i] = Parent.GetChild(i);
        }
        return childs;
    }

    /// <summary>
    /// Counts a label up in steps of targetDivisorMultipler, waiting time seconds before each step.
    /// For example, targetCoins 105 with a step of 10 shows 0, 10, … 100, because 105/10 truncates
    /// to 10. The step must be non-zero.
    /// </summary>
    public IEnumerator CalculatingValues (Text textLabel, int targetCoins, float time, int targetDivisorMultipler, string description)
    {
        int i = 0;
        while (i <= targetCoins / targetDivisorMultipler)
        {
            yield return new WaitForSeconds(time);
            textLabel.text = description + i * targetDivisorMultipler;
            i++;
        }
    }

    /// <summary>
    /// A negative count is clamped and written back to the shared variable, so a count of -1
    /// becomes 0 and shows "0".
    /// </summary>
    public void ShowTargetsCount()
    {

        if (Variables.currentMissionCount <= 0)
        {
            Variables.currentMissionCount = 0;
        }

        targetCountText.text = string.Empty + Variables.currentMissionCount;
    }

    /// <summary>
    /// Level index 6 is the Shooter level in setMissionType. On it, completion unfreezes the
    /// level's rigidbodies and starts the TranslateObject mover walking. Level index 0 is the
    /// tutorial: its attack popup is hidden and the AttackTutorial trigger radius shrinks to 0.
    /// </summary>
    public void LevelCompleted()
    {
        if (UserPrefs.currentLevel == 6)
        {
            Rigidbody[] rb = levelsDevelopObj.currentLevelData.GetComponentsInChildren<Rigidbody>();
            for (int i = 0; i < rb.Length; i++)
            {
                rb[i].isKinematic = false;
            }

            levelsDevelopObj.currentLevelData.GetComponentInChildren<TranslateObject>().enabled = true;

            levelsDevelopObj.currentLevelData.GetComponentInChildren<TranslateObject>().GetComponent<Animator>().SetBool("Walk", true);
        }

        if (UserPrefs.currentLevel == 0)
        {
            previewingLevels.attackPopup.SetActive(false);
            FindObjectOfType<AttackTutorial>().GetComponent<SphereCollider>().radius = 0;
        }
        
        // These flags stop menu access and the star timer before the HUD fades to alpha 0.
        LevelComplete = true;
        SingeltonBase<SoundManager>.Instance.stopRunSound();
        Variables.isLevelComplete = true;
        MenuManager.Avaliable = false;
        starsPerLevel.GameStarted = false;
        ShowHudAndControls(false, 0f);
        // Timeline from this call: camera follow stops at 1 s, the fire breath fires at 3 s, and
        // the completion menu opens at 4 s.
        Invoke("LevelCompleteScenrio", 1.0f);
    }

    void LevelCompleteScenrio()
    {
        this.smoothFollow.enabled = false;
        Invoke("FireBreathEffectOnLevelComplete", 2f);
        Invoke("LevelCompleteMenu", 3f);
    }

    void FireBreathEffectOnLevelComplete()
    {
        Player.GetComponent<PlayerAttackController>().throwFireBreath();
    }

    void LevelCompleteMenu()
    {
        GameObject.FindWithTag("Manager").GetComponent<GameOverManager>().LevelComplete();
    }

    /// <summary>
    /// Maps the 0-based level index to the kind of target. An index above 17 leaves the previous
    /// level type unchanged.
    /// </summary>
    public void setMissionType()
    {
        if (UserPrefs.currentLevel == 0)        // Level 1
        {
            Variables.currentLevelType = Variables.LevelType.Humans;
        }
        else if (UserPrefs.currentLevel == 1)     // Level 2
        {
            Variables.currentLevelType = Variables.LevelType.Fox;
        }
        else if (UserPrefs.currentLevel == 2)       // Level 3
        {
            Variables.currentLevelType = Variables.LevelType.Humans;
        }
        else if (UserPrefs.currentLevel == 3)        //level 4
        {
            Variables.currentLevelType = Variables.LevelType.Stag;
        }
        else if (UserPrefs.currentLevel == 4)        //level 5
        {
            Variables.currentLevelType = Variables.LevelType.Humans;
        }
        else if (UserPrefs.currentLevel == 5)          //level 6
        {
            Variables.currentLevelType = Variables.LevelType.Bear;
        }
        else if (UserPrefs.currentLevel == 6) //level 7
        {
            Variables.currentLevelType = Variables.LevelType.Shooter;
        }
        else if (UserPrefs.currentLevel == 7)         //level 8
        {
            Variables.currentLevelType = Variables.LevelType.Shooter;
        }
        else if (UserPrefs.currentLevel == 8)        //level 9
        {
            Variables.currentLevelType = Variables.LevelType.Wolf;
        }
        else if (UserPrefs.currentLevel == 9)     // level 10
        {
            Variables.currentLevelType = Variables.LevelType.Rabbit;
        }
        else if (UserPrefs.currentLevel == 10)        
        {
            Variables.currentLevelType = Variables.LevelType.Humans;
        }
        else if (UserPrefs.currentLevel == 11)
        {
            Variables.currentLevelType = Variables.LevelType.Shooter;
        }
        else if (UserPrefs.currentLevel == 12)
        {
            Variables.currentLevelType = Variables.LevelType.Wolf;
        }
        else if (UserPrefs.currentLevel == 13)        
        {
            Variables.currentLevelType = Variables.LevelType.Stag;
        }
        else if (UserPrefs.currentLevel == 14)        
        {
            Variables.currentLevelType = Variables.LevelType.Fox;
        }
        else if (UserPrefs.currentLevel == 15)        
        {
            Variables.currentLevelType = Variables.LevelType.Humans;
        }
        else if (UserPrefs.currentLevel == 16)       
        {
            Variables.currentLevelType = Variables.LevelType.Bear;
        }
        else if (UserPrefs.currentLevel == 17)     
        {
            Variables.currentLevelType = Variables.LevelType.Humans;
        }

        // Re-reads the same table entry that Awake uses, so calling this on its own also resets
        // the mission count in level mode.
        if (Variables.currentModeType == Variables.ModeType.LEVELMODE)
        {
            Variables.currentMissionCount = Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel];
        }

    }

    /// <summary>
    /// Waits 1 second, then fades the blood overlay out over 1 second.
    /// </summary>
    public void HideBlood()
    {
        Invoke("Hide", 1.0f);
    }

    void Hide() //on Player Death, Animating the HUD UI Element
    {
        this.PlayerBlood.CrossFadeAlpha(0.0f, 1.0f, true);
    }
	
    /// <summary>
    /// Each of the seven parents is handled on its own. A missing parent logs an error and leaves
    /// its array unchanged, and the other paths are still filled.
    /// </summary>
    void GettingPathParents()//getting paths which are connected with transforms
    {
        if (HumanPath1Parent)
        {
            HumanPath1 = GetPoints(HumanPath1Parent, HumanPath1);
        }
        else
        {
            Debug.LogError("HumanPath1Parent Error");
        }
        if (HumanPath2Parent)
        {
            HumanPath2 = GetPoints(HumanPath2Parent, HumanPath2);
        }
        else
        {
            Debug.LogError("HumanPath2Parent Error");
        }
        if (HumanPath3Parent)
        {
            HumanPath3 = GetPoints(HumanPath3Parent, HumanPath3);
        }
        else
        {
            Debug.LogError("HumanPath3Parent Error");
        }
        if (AnimalPath1Parent)
        {
            AnimalPath1 = GetPoints(AnimalPath1Parent, AnimalPath1);
        }
        else
        {
            Debug.LogError("AnimalPathParent1 Error");
        }
        if (AnimalPath2Parent)
        {
            AnimalPath2 = GetPoints(AnimalPath2Parent, AnimalPath2);
        }
        else
        {
            Debug.LogError("AnimalPath2Parent Error");
        }
        if (AnimalPath3Parent)
        {
            AnimalPath3 = GetPoints(AnimalPath3Parent, AnimalPath3);
        }
        else
        {
            Debug.LogError("AnimalPath3Parent Error");
        }
        if (AnimalPath4Parent)
        {
            AnimalPath4 = GetPoints(AnimalPath4Parent, AnimalPath4);
        }
        else
        {
            Debug.LogError("AnimalPath4Parent Error");
        }

    }

   
}
