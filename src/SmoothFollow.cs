/*
 * Keeps a camera behind a target. In each LateUpdate it eases its yaw, pitch and roll toward the
 * target's, sets its position to the target's minus distance along the eased forward direction,
 * and then looks at the target. Update runs first and maintains the shared static height and
 * distance: in gameplay and tutorial, height eases toward CameraRotation.y inside a band set by
 * localHeight and minFactor, and gameplay also takes distance from Variables.cameraDistance.
 * SetCameraAngle turns the saved camera-control index into a preset that rotates the target
 * locally and syncs CameraRotation.x. Other members spawn the player and wolf partners from
 * Resources and set per-player framing.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	/// <summary>
	/// PlayerSpawner assigns this after spawning, and LateUpdate returns early every frame until it
	/// is set.
	/// </summary>
	public Transform target; // The target we're tracking
	public float heightDamping = 2.0f; // How much to dampen height
	/// <summary>
	/// Multiplied by deltaTime to give the LerpAngle fraction, so at 3 and 60 fps each frame closes
	/// about 5% of the remaining angle.
	/// </summary>
	public float rotationDamping = 3.0f; // How much to dampen rotation
	/// <summary>
	/// At 8 and 60 fps the height closes about 13% of its gap to CameraRotation.y each frame.
	/// </summary>
	private int lerpSpeed = 8;
	/// <summary>
	/// Start replaces this with 0.7 before anything reads it.
	/// </summary>
	private float myHeight = 8.5f;
	[HideInInspector]
	public float myDistance = 0.4f;
	/// <summary>
	/// This is the divisor for the lower height bound. With localHeight 0.7 the floor is 0.07, and
	/// a CameraRotation.y at or below the floor is raised to 0.7/9, about 0.078.
	/// </summary>
	public static int minFactor = 10; //new reference for camera control
	public static float distance; // The distance we wish to trail the target
	public static float height; // The height we wish to trail the target
    public static float width;
	/// <summary>
	/// This is the upper bound for height in Update. Start sets it to myHeight, and the fallback
	/// state branch resets it each frame.
	/// </summary>
	public static float localHeight;

    private bool setting;
    private bool stopLookAt;
    private Transform deer;
    private bool checkJoyStick;
    private EasyMobileJoystick mobileJoyStick;
    private GameObject myCatObj;
    private string playerName;
    private GameObject defaultPosition;

    void Awake()
    {
    }

	/// <summary>
	/// Resets the camera-control index to 0 and writes the starting distance and height into
	/// Variables, which gameplay frames then read back.
	/// </summary>
	void Start()
	{
		myHeight = 0.7f;
		myDistance = 10.1f;
		height = myHeight;
        localHeight = height;
        stopLookAt = false;
		UserPrefs.currentCameraControl = 0;
		Variables.cameraDistance = myDistance;
		Variables.cameraHeight = myHeight;
    }

    void Update()
    {
        // Gameplay and tutorial use the same height clamp, but only gameplay also pulls distance
        // from Variables.cameraDistance.
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
			// This writes back to the shared CameraRotation.y, not just to this frame's local
			// target, so the raised value persists.
			if (CameraRotation.y <= localHeight / minFactor) {
				CameraRotation.y = localHeight / (minFactor - 1);
			}
				
			// The fraction deltaTime*lerpSpeed moves height part of the way each frame. Mathf.Lerp
			// clamps it at 1, so once deltaTime exceeds 0.125 s the height jumps straight to the
			// target.
			height = Mathf.Lerp(height, CameraRotation.y, Time.deltaTime * lerpSpeed);
				
			// Clamping after the lerp keeps height within the band; with localHeight 0.7 that is
			// 0.07 to 0.7.
			if (height < localHeight / minFactor) {
				height = localHeight / minFactor;
			}
			if (height > localHeight) {
				height = localHeight;
			}
				
			// Distance follows Variables.cameraDistance, so a change written there takes effect on
			// the next frame.
			myDistance = Variables.cameraDistance;
			distance = myDistance;
        }
        else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TUTORIAL)
        {
			if (CameraRotation.y <= localHeight / minFactor) {
				CameraRotation.y = localHeight / (minFactor - 1);
			}
				
			height = Mathf.Lerp(height, CameraRotation.y, Time.deltaTime * lerpSpeed);
				
			if (height < localHeight / minFactor) {
				height = localHeight / minFactor;
			}
			if (height > localHeight) {
				height = localHeight;
			}
        }
        // In every state neither above nor listed here, height, localHeight and distance are reset
        // from myHeight and myDistance each frame.
        else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELCOMPLETE || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.RATEUS || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CRASHED || SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TIMEOVER)
        {
        }
        else
        {
			height = myHeight;
			localHeight = height;
			distance = myDistance;
        }
    }
	
	/// <summary>
	/// Runs after Update and so uses this frame's distance. The position is rebuilt from the target
	/// each frame, and only the angles carry over from the camera's current rotation.
	/// </summary>
	void LateUpdate()
	{
        // Early out if we don't have a target
        if (!target) {
			return;
		}
        
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
        
		float wantedRotationAngleX = target.eulerAngles.x;
		float currentRotationAngleX = transform.eulerAngles.x;
		
		float wantedRotationAngleZ = target.eulerAngles.z;
		float currentRotationAngleZ = transform.eulerAngles.z;
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// LerpAngle wraps at 360, so going from 350 to 10 degrees turns through 0 rather than back
		// through 180. Pitch and roll follow the target the same way yaw does.
		currentRotationAngleX = Mathf.LerpAngle(currentRotationAngleX, wantedRotationAngleX, rotationDamping * Time.deltaTime); 
		currentRotationAngleZ = Mathf.LerpAngle(currentRotationAngleZ, wantedRotationAngleZ, rotationDamping * Time.deltaTime);
        
		// Convert the angle into a rotation   (so camera will be almost at player's back)
		Quaternion currentRotation = Quaternion.Euler(currentRotationAngleX,currentRotationAngle,currentRotationAngleZ);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Because the offset uses the damped rotation including pitch, a distance of 10.1 places
		// the camera 10.1 units back along that tilted direction, not only on the ground plane.
		transform.position -= currentRotation * Vector3.forward * distance; // multipling vector3.forward to distance  and rotate it towards target
		
		// Always look at the target
		transform.LookAt(target);
	}

    void SetCameraFOVForIphone()
    {
    }

    /// <summary>
    /// Indices 0 to 8 each map to a preset. Any other value is rewritten to 1 without applying a
    /// view, so the main view only appears on the next call.
    /// </summary>
    public void SetCameraAngle()
    {
        if (UserPrefs.currentCameraControl == 0)
        {
            SetInitialCameraView();
        }
        else if (UserPrefs.currentCameraControl == 1)
        {
            SetMainCameraView();
        }
        else if (UserPrefs.currentCameraControl == 6)
        {
            SetBottomLeftCameraView();
        }
        else if (UserPrefs.currentCameraControl == 4)
        {
            SetTopLeftCameraView();
        }
        else if (UserPrefs.currentCameraControl == 3)
        {
            SetTopCameraView();
        }
        else if (UserPrefs.currentCameraControl == 2)
        {
            SetTopRightCameraView();
        }
        else if (UserPrefs.currentCameraControl == 8)
        {
            SetBottomRightCameraView();
        }
        else if (UserPrefs.currentCameraControl == 5)
        {
            SetTopFrontCameraView();
        }
        else if (UserPrefs.currentCameraControl == 7)
        {
            SetBottomCameraView();
        }
        else
        {
            UserPrefs.currentCameraControl = 1;
        }
    }

    /// <summary>
    /// Each preset calls SetDefaultsPosition, turns the target's local yaw to the view angle at a
    /// fixed pitch of about 14.6 degrees, and then sets CameraRotation.x from rotationFactor plus a
    /// view angle.
    /// </summary>
    private void SetTopCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 270f, 0));
        CameraRotation.x = 270f + CameraRotation.rotationFactor;
    }

    private void SetBottomCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 90f, 0));
        CameraRotation.x = 90f + CameraRotation.rotationFactor;
    }

    private void SetTopLeftCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 226f, 0));
        CameraRotation.x = 227f + CameraRotation.rotationFactor;
    }

    private void SetTopRightCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 317f, 0));
        CameraRotation.x = 330f + CameraRotation.rotationFactor;
    }

    private void SetBottomLeftCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 137f, 0));
        CameraRotation.x = 136f + CameraRotation.rotationFactor;
    }

    private void SetBottomRightCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 42, 0));
        CameraRotation.x = 47f + CameraRotation.rotationFactor;
    }

    private void SetTopFrontCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 180, 0));
        CameraRotation.x = 180f + CameraRotation.rotationFactor;
    }

    private void SetMainCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 0, 0));
        CameraRotation.x = CameraRotation.rotationFactor;
    }

    /// <summary>
    /// Turns the target to yaw 180 like the top-front preset, but sets CameraRotation.x to
    /// rotationFactor alone.
    /// </summary>
    private void SetInitialCameraView()
    {
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 180, 0));
        CameraRotation.x = CameraRotation.rotationFactor;
    }

    private void SetDefaultsPosition()
    {
    }

    /// <summary>
    /// playerName and defaultPosition must be set first. The follow target is whichever object
    /// named EmptyBody GameObject.Find returns, and the logged event appends the level, so level 4
    /// gives GamePlay:LevelStart4.
    /// </summary>
    private void InitiatePlayer()
    {
        myCatObj = Instantiate(Resources.Load(playerName), defaultPosition.transform.position, defaultPosition.transform.rotation) as GameObject;
        target = GameObject.Find("EmptyBody").transform;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart" + UserPrefs.currentLevel);
    }

    /// <summary>
    /// Partners are placed relative to the spawned player, so InitiatePlayer must run first. The
    /// offsets are in world space: partner 1 at x -8.2, partner 2 at x +8.2 and partner 3 centred,
    /// all 8 ahead on z.
    /// </summary>
    public void InitPartner1()
    {
        Instantiate(Resources.Load("Player/Wolf_Partner 1"), myCatObj.transform.position + new Vector3(-8.2f, 0, 8), defaultPosition.transform.rotation);
    }

    public void InitPartner2()
    {
        Instantiate(Resources.Load("Player/Wolf_Partner 2"), myCatObj.transform.position + new Vector3(8.2f, 0, 8), defaultPosition.transform.rotation);
    }

    public void InitPartner3()
    {
        Instantiate(Resources.Load("Player/Wolf_Partner 3"), myCatObj.transform.position + new Vector3(0, 0, 8), defaultPosition.transform.rotation);
    }

    /// <summary>
    /// Episodes 1 to 3 each set the player number of the same value, and any other episode leaves
    /// currentPlayer unchanged.
    /// </summary>
    void setcurrentPlayers()
    {
        if (UserPrefs.currentEpisode == 1)
        {
            UserPrefs.currentPlayer = 1;
        }
        else if (UserPrefs.currentEpisode == 2)
        {
            UserPrefs.currentPlayer = 2;
        }
        else if (UserPrefs.currentEpisode == 3)
        {
            UserPrefs.currentPlayer = 3;
        }
    }
    
    void setCameraDistanceHeight()
    {
        if (UserPrefs.currentPlayer == 1)
        {
            // Player 1 sits farther back and lower; Update later overwrites these statics outside
            // the listed states (tutorial keeps distance and eases height).
            distance = 18f;
            height = -3;
        }
        else if (UserPrefs.currentPlayer == 2)
        {
            // Players 2 and 3 share the same framing of distance 13 and height 0. Any other player
            // number leaves both statics as they were.
            distance = 13f;
            height = 0;
        }
        else if (UserPrefs.currentPlayer == 3)
        {
            distance = 13f;
            height = 0;
        }
    }

    public void SetEscapeCamera(GameObject obj)
    {
        stopLookAt = true;
        deer = obj.transform;
    }
}
