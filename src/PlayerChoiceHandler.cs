/*
 * Drives a character selection menu. Awake collects the menu player objects and the camera view
 * points from the scene, and Update then eases the main camera toward the view point chosen by
 * Constants.HorseIndex. UserPrefs.playerID and Constants.HorseIndex run in opposite directions:
 * Start sets HorseIndex = 3 - playerID, and the arrow methods step both together while refreshing
 * the name sprite, the buy and upgrade panels and PlayerSkills. onBtnClick hides every player and
 * records a choice, and setPlayerOnScreen then shows only that player with its name object and
 * description text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerChoiceHandler : MonoBehaviour
{
   
    GameObject playerContainer;
    GameObject[] players;
    public PlayerBuyController buyController;
    PlayerTextureHandler textureHandler;
    Text DogDescription;
    public Image PlayerNameImage;
    public Sprite[] PlayerNamesTexture;
    public GameObject[] DogName;

    Transform MainCamera;
    int NumberofPlayers=0;
    Transform[] HorseViewPoints;
    Transform HorseViewPointsParent;

    SelectionMenuDoorsController doorsController;
    public GameObject nextArrow, preArrow;

    bool isSliding;
    bool slideDoor;
    float lerp_factor=3;

    void Awake()
    { 
        doorsController = FindObjectOfType<SelectionMenuDoorsController>();
        NumberofPlayers = GameObject.Find("MenuPlayers").transform.childCount;
        players = new GameObject[NumberofPlayers];
        for (int i = 0; i < NumberofPlayers; i++)
            players[i] = GameObject.Find("MenuPlayers").transform.GetChild(i).gameObject;
        GetHorseViewPoints();
        MainCamera = Camera.main.transform;
        // The neigh sound first plays after 2 seconds and then every 8 seconds.
        InvokeRepeating("playNeighSound",2.0f,8.0f);
    }
   
    void Start()
    {
        UserPrefs.Load();
        buyController = GetComponent<PlayerBuyController>();
        // Arrows are hidden at the fixed ends of the id range, 0 and 3, because no earlier or
        // later player exists there.
        if (UserPrefs.playerID == 0)
            preArrow.SetActive(false);
        if (UserPrefs.playerID == 3)
            nextArrow.SetActive(false);
        // Example: playerID 1 gives HorseIndex 2, so the camera heads for the third view point
        // child.
        Constants.HorseIndex = 3 - UserPrefs.playerID;
        buyController.setBuyPanel();
        buyController.setUpgradePanel();
        PlayerNameImage.sprite = PlayerNamesTexture[UserPrefs.playerID];
        gameObject.GetComponent<PlayerSkills>().Evolve();
    }
  
    void Update()
    {
        // Each frame covers a fraction deltaTime * 3 of the remaining gap, so the camera slows as
        // it closes in. At 60 fps that is about 5% of the gap per frame.
        MainCamera.position = Vector3.Lerp(MainCamera.position,
            HorseViewPoints[Constants.HorseIndex].position, Time.deltaTime * lerp_factor);

        MainCamera.rotation = Quaternion.Slerp(MainCamera.rotation, HorseViewPoints[Constants.HorseIndex].rotation,
                Time.deltaTime * lerp_factor);
    }

    /// <summary>
    /// Every player is hidden here and none is shown, so setPlayerOnScreen must follow to make the
    /// new choice visible.
    /// </summary>
    public void onBtnClick(int playerNum)
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        for (int i = 0; i < players.Length; i++)
        {
            players[i].SetActive(false);
        }
        UserPrefs.playerID = playerNum;
        buyController.setBuyPanel();
    }

    public void setPlayerOnScreen()
    {
        players[UserPrefs.playerID].SetActive(true);
        for (int i = 0; i < DogName.Length; i++ )
        {
            if (i == UserPrefs.playerID)
                DogName[i].SetActive(true);

            else
                DogName[i].SetActive(false);
        }
        SetDogDescription();
    }

    public void SetDogDescription()
    {
        // The tagged Text is looked up on every call, so it must be present in the scene whenever
        // this runs.
        DogDescription = GameObject.FindGameObjectWithTag("DogDescription").GetComponent<Text>();
        // Ids outside 0 to 3 leave the previous text in place.
        switch (UserPrefs.playerID)
        {
            case 0:
                DogDescription.text = "A Primary Choice For Police Officers!";
                break;
            case 1:
                DogDescription.text = "Powerful And Reliable!!";
                break;
            case 2:
                DogDescription.text = "An All Rounder Breed Suitable For Any Task";
                break;
            case 3:
                DogDescription.text = "Don't Be Fooled By Its Looks!!";
                break;
        }

    }
    
    public void IncrementIndex()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        // Moves toward HorseIndex 0 while raising playerID. Example: HorseIndex 1 and playerID 2
        // become 0 and 3, and the next arrow hides because no further step exists.
        if (Constants.HorseIndex > 0)
        {
            if (Constants.HorseIndex == 1)
                nextArrow.SetActive(false);

            preArrow.SetActive(true);

            UserPrefs.playerID++;
            slideDoor = false;
            PlayerNameImage.sprite = PlayerNamesTexture[UserPrefs.playerID];
            buyController.setBuyPanel();
            buyController.setUpgradePanel();
            Constants.HorseIndex--;
            gameObject.GetComponent<PlayerSkills>().Evolve();
        }
    }

    public void DecrementIndex()
    {
        // Mirror of IncrementIndex with the bound NumberofPlayers - 1. Leaving HorseIndex 2
        // reaches 3, which is playerID 0, so the previous arrow hides.
        if (Constants.HorseIndex < NumberofPlayers - 1)
        {
            if (Constants.HorseIndex == 2)
                preArrow.SetActive(false);

            nextArrow.SetActive(true);

            UserPrefs.playerID--;
            slideDoor = false;
            PlayerNameImage.sprite = PlayerNamesTexture[UserPrefs.playerID];
            buyController.setBuyPanel();
            buyController.setUpgradePanel();
            Constants.HorseIndex++;
            gameObject.GetComponent<PlayerSkills>().Evolve();
        }
    }

    /// <summary>
    /// View points are stored in child order, so HorseIndex picks the child at that position.
    /// </summary>
    public void GetHorseViewPoints()
    {
        HorseViewPointsParent = GameObject.Find("HorseViewPoints").transform;
        HorseViewPoints = new Transform[HorseViewPointsParent.childCount];
        for (int i = 0; i < HorseViewPoints.Length; i++)
            HorseViewPoints[i] = HorseViewPointsParent.GetChild(i);
    }
    void playNeighSound()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.NEIGHSOUND);
    }

    
}
