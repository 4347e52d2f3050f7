/*
 * Runs a level's opening camera preview and then hands control to the player. Awake and Start hide
 * the joystick, stop the follow camera and widen a "PerformenceTrigger" sphere; one second later
 * PreviewBegin types out the level text, finds a tagged target near the level's first child and
 * sets showPreview, which lets FixedUpdate steer the camera toward that target. The public
 * SwitchToGamePlay ends the preview and fades to black, and 0.8 seconds later EnableControls
 * restores the follow camera, joystick, sphere size and HUD. The tag searched for depends on mode
 * and level type.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PreviewingLevels : MonoBehaviour
{
    [HideInInspector]
    public Camera mainCamera;
    public GameObject SkipButton;
    public GameObject blackImage;
    public GameObject attackPopup;
    public GameObject mapPopup;
    public GameObject JoystickPopup;
    public GameObject Joystick;
    public GameObject levelDescriptionPanel;
    public GameObject frame;
    private SkinnedMeshRenderer playerRenderer;
    public GUITexture joystickBackground;
    public GUITexture joystickCursor;
    public Image FrameImage;
    public Text DescriptionText;
    private char[] characterArray;
    private Transform targetObject;
    private Transform targetPoint;
    private Quaternion cameraDirection;
    private Vector3 differnceSourceToDestination;
    private float originalFieldOfView;
    private float previewFieldOfView;
    private float previewTime;
    [HideInInspector]
    public bool GamePlayStarted;
    [HideInInspector]
    private bool showPreview;
    private string text;
    private GameObject manager;
    private LevelsDevelopment levelData;
    public EventHandler eventHandler;
    private FadeInOut fadeInOut;
    private StarsPerLevel starsPerLevel;
    private Collider[] overlapSphereObjects;
    private SphereCollider performanceOptimizationCollider;

    void Awake()
    {
        // currentLevel is zero-based here, so level index 0 logs as "GamePlay:LevelStart1".
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart" + (UserPrefs.currentLevel+1));
        // Entering a free-mode level clears the free-mode flag both in memory and in PlayerPrefs.
        if (Variables.currentModeType == Variables.ModeType.FREEMODE){
            Variables.freeModeEnabled = false;
            PlayerPrefs.SetInt("FreeModeEnabled", 0);
        }

        manager = GameObject.FindWithTag("Manager");
        fadeInOut = manager.GetComponent<FadeInOut>();
        levelData = manager.GetComponent<LevelsDevelopment>();
        starsPerLevel = manager.GetComponent<StarsPerLevel>();
        blackImage.SetActive(true);
        // The black overlay is active but made transparent at once; SwitchToGamePlay later fades
        // it to opaque.
        blackImage.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.0f, true);
        previewTime = 5.0f;
        showPreview = false;
        mainCamera = Camera.main.GetComponent<Camera>();
        mainCamera.GetComponent<SmoothFollow>().enabled = false;
        // Saved so EnableControls can put the field of view back when gameplay starts.
        originalFieldOfView = mainCamera.fieldOfView;
        MenuManager.Avaliable = false;

    }


    void Start()
    {
        eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        joystickBackground.enabled = false;
        joystickCursor.enabled = false;
        Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = false;
        performanceOptimizationCollider = GameObject.FindWithTag("PerformenceTrigger").GetComponent<SphereCollider>();
        // Preview sizing is radius 100 with the trigger at local z 90; EnableControls changes this
        // to radius 50 at z 29.
        performanceOptimizationCollider.radius = 100.0f;
        performanceOptimizationCollider.transform.localPosition = new Vector3(performanceOptimizationCollider.transform.localPosition.x, performanceOptimizationCollider.transform.localPosition.y, 90.0f);
        Invoke("PreviewStart", 1.0f);

    }

    void PreviewStart()
    {
        mainCamera.GetComponent<SmoothFollow>().enabled = false;
        Invoke("PreviewBegin", 0.0f);
    }

    void PreviewBegin()
    {
        levelDescriptionPanel.GetComponent<Animator>().SetBool("LevelDescription", true);
        LevelDescription();
        // Targets must be set before showPreview turns on, since FixedUpdate reads targetObject
        // and targetPoint on each step.
        CalculateTargets();
        showPreview = true;
    }

    void CalculateTargets()
    {
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            AssignTargetPoint();
        }
        else
        {
            AssignTargetPoint();
        }
    }

    void AssignTargetPoint()
    {
        // Adventure mode maps each listed level type to a tag; other modes always look for
        // "Human", and an adventure level type not listed here assigns nothing.
        if (Variables.currentModeType == Variables.ModeType.ADVENTURE)
        {
            if (Variables.currentLevelType == Variables.LevelType.ShooterNormal)
            {
                AssignPreviewObject("Human");
            }
            else if (Variables.currentLevelType == Variables.LevelType.Shooter)
            {
                AssignPreviewObject("Soldier");
            }
            else if (Variables.currentLevelType == Variables.LevelType.Fox)
            {
                AssignPreviewObject("Fox");
            }
            else if (Variables.currentLevelType == Variables.LevelType.Stag)
            {
                AssignPreviewObject("Stag");
            }
            else if (Variables.currentLevelType == Variables.LevelType.Rabbit)
            {
                AssignPreviewObject("Rabbit");
            }
            else if (Variables.currentLevelType == Variables.LevelType.Wolf)
            {
                AssignPreviewObject("Wolf");
            }
            else if (Variables.currentLevelType == Variables.LevelType.Bear)
            {
                AssignPreviewObject("Bear");
            }
        }
        else
        {
            AssignPreviewObject("Human");
        }
    }

    void AssignPreviewObject(string tag)
    {
        // Searches colliders within 5 units of the current level data's first child and takes the
        // first whose tag matches; its "PreviewPoint" child is where the camera travels. If none
        // matches, both targets keep their earlier values.
        overlapSphereObjects = Physics.OverlapSphere((levelData.currentLevelData.transform.GetChild(0)).transform.position, 5.0f);
        for (int i = 0; i < overlapSphereObjects.Length; i++)
        {
            if (overlapSphereObjects[i].CompareTag(tag))
            {
                targetObject = overlapSphereObjects[i].transform;
                targetPoint = targetObject.FindChild("PreviewPoint").transform;
                break;
            }
        }
    }

    void CalculateCameraDirection()
    {

        if (Variables.currentModeType == Variables.ModeType.ADVENTURE)
        {
            // Human and soldier targets are aimed one unit above their pivot, as in non-adventure
            // modes; animal targets are aimed at the pivot itself.
            if (Variables.currentLevelType == Variables.LevelType.ShooterNormal || Variables.currentLevelType == Variables.LevelType.Shooter)
            {
                differnceSourceToDestination = (targetObject.position + new Vector3(0.0f, 1.0f, 0.0f)) - mainCamera.transform.position;
            }
            else
            {
                differnceSourceToDestination = targetObject.position - mainCamera.transform.position;
            }
        }

        else
        {
            differnceSourceToDestination = (targetObject.position + new Vector3(0.0f, 1.0f, 0.0f)) - mainCamera.transform.position;
        }


        cameraDirection = Quaternion.LookRotation(differnceSourceToDestination);
        // In FixedUpdate deltaTime equals the fixed step, so at 0.02 each call turns the camera 4%
        // of the remaining angle.
        mainCamera.transform.rotation = Quaternion.Slerp(mainCamera.transform.rotation, cameraDirection, Time.deltaTime * 2.0f);
    }

    void FixedUpdate()
    {
        if (showPreview)
        {
            CalculateCameraDirection();
            // Moves 1% of the remaining distance per 0.02 step, so the camera eases toward the
            // point and never quite reaches it.
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, targetPoint.position, Time.deltaTime * 0.5f);
        }
    }

    public void SwitchToGamePlay()
    {
        starsPerLevel.GameStarted = true;
        FrameImage.gameObject.SetActive(false);
        SkipButton.SetActive(false);
        // Fades the overlay to opaque over 0.3 seconds, so EnableControls runs at 0.8 seconds
        // behind a black screen.
        blackImage.GetComponent<Image>().CrossFadeAlpha(1.0f, 0.3f, true);
        showPreview = false;
        MenuManager.Avaliable = true;
        levelDescriptionPanel.SetActive(false);
        // A skip within the first second cancels the preview's delayed start.
        CancelInvoke();
        Invoke("EnableControls", 0.8f);
        // Stopping by name works because LevelDescription started the coroutine with the same
        // string.
        StopCoroutine("TypingDescription");
    }

    void EnableControls(){

        GamePlayStarted = true;
        // Re-fetches the HUD handler if the reference from Start is missing.
        if (!eventHandler)
        {
            eventHandler = GameObject.FindGameObjectWithTag("Hud").GetComponent<EventHandler>();
        }
        performanceOptimizationCollider.radius = 50.0f;
        performanceOptimizationCollider.transform.localPosition = new Vector3(performanceOptimizationCollider.transform.localPosition.x, performanceOptimizationCollider.transform.localPosition.y, 29.0f);
        fadeInOut.CrossFade(eventHandler.Text, eventHandler.Images, 1.0f, 0.4f);
        blackImage.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.4f, true);
        mainCamera.GetComponent<SmoothFollow>().enabled = true;
        mainCamera.fieldOfView = originalFieldOfView;
        // Destroyed 0.5 seconds on, after its 0.4 second fade back to transparent.
        Destroy(blackImage, 0.5f);
        joystickBackground.enabled = true;
        joystickCursor.enabled = true;
        Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = true;

        if (Variables.currentModeType == Variables.ModeType.ADVENTURE)
        {
            mainCamera.GetComponent<Radar>().enabled = true;
        }

        // Level index 0 shows the joystick popup and leaves it up; index 1 shows the map popup and
        // hides it after 5 seconds.
        if (UserPrefs.currentLevel == 0)
        {
            JoystickPopup.SetActive(true);
        }

        else if (UserPrefs.currentLevel == 1)
        {
            mapPopup.SetActive(true);
            Invoke("DisableMapPopup", 5.0f);
        }
    }

    void DisableMapPopup()
    {
        mapPopup.SetActive(false);
    }

    void LevelDescription()
    {
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Gameplay:FreeMode");
            // Free mode uses the last description entry; other modes index the array by the
            // zero-based current level.
            characterArray = Constants.LEVEL_DESCRIPTION[Constants.LEVEL_DESCRIPTION.Length - 1].ToCharArray();

        }
        else
        {
            characterArray = Constants.LEVEL_DESCRIPTION[UserPrefs.currentLevel].ToCharArray();
        }
        
        StartCoroutine("TypingDescription");
    }

    IEnumerator TypingDescription()
    {
        DescriptionText.text = string.Empty;
        for (int i = 0; i < characterArray.Length; i++)
        {
             // One character every 0.02 scaled seconds, so a 100-character description takes about
             // two seconds.
             yield return new WaitForSeconds(0.02f);
            DescriptionText.text += characterArray[i];
        }
    }

}
