/*
 * Runs the pre-race camera fly-through and the countdown that starts the race. Awake snaps the
 * main camera to the current level's first preview point, places the stable, turns off
 * SmoothFollow and schedules the fly-through, while Start holds the player still. Update glides
 * the camera from point to point until the last one or a skip. A chain of Invoke calls then fades
 * to black, returns the camera to SmoothFollow and runs the 3-2-1-Go coroutine, which frees the
 * player, opens the stable doors and shows the AI map dots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LevelsPreview : MonoBehaviour 
{
	public Transform PreviewPointsMainParent;
	Transform[] PreviewPointsParent;
	Transform[] PointGroup;
	Refrences refObj;
	Transform MainCamera;
	bool PlayPreview = false;
	Vector3 TargetPosition ;
	Quaternion TargetRotation;
	public Image BlackImage;
	public Button ButtonSkip;
	public Text CountDownText;
	int index;
	public float[] cameraMovementSpeed ;
	float timer;
	public StableDoors[] stableDoors;
	public Image[] AIPlayerDots;

	public Transform Stable;
	public Transform StablePositionsPerLevelParent;
	Transform[] StablePositionPerLevel;
	int CurrentLevel = 0;
	FadeInOut fadeInOut;

	EventHandler handle;
	MovementEffect StatsWindows;

	Animator[] AIRidersAnimator;
	void Awake()
	{
		handle = GameObject.FindWithTag ("Hud").GetComponent<EventHandler> ();
		StatsWindows = handle.gameObject.transform.FindChild ("TopLeft").FindChild ("Stats").GetComponentInParent<MovementEffect> ();  
		fadeInOut = gameObject.GetComponent<FadeInOut> ();
		CountDownText.text = string.Empty;
		timer = 3;
		index = 0;
		refObj = gameObject.GetComponent<Refrences>();
		MainCamera = Camera.main.transform;
		// PreviewPerLevel needs these parents and MainCamera, and it must run before PointGroup is
		// read for the first target.
		PreviewPointsParent = refObj.GetPoints(PreviewPointsMainParent,PreviewPointsParent);
		PreviewPerLevel ();

		StablePositionPerLevel = refObj.GetPoints(StablePositionsPerLevelParent,StablePositionPerLevel);
		StablerPosition ();

		// SmoothFollow is switched off so that Update alone drives the camera until
		// PreviewToPlaySwitch turns it back on.
		Camera.main.GetComponent<SmoothFollow> ().enabled = false;
		Invoke ("PlayPreviewFunction",0.5f);
		// The first target is the point the camera already sits on, so the first Update sees
		// distance 0 and moves on to index 1.
		TargetPosition = PointGroup [index].position;
		TargetRotation = PointGroup [index].rotation;
		// Makes the black overlay transparent almost at once, so the preview can be seen.
		BlackImage.CrossFadeAlpha (0,0.01f,true);
		CurrentLevel = UserPrefs.currentLevel;

	}

	void Start () 
	{
		EnablePlayer (false);
	}
	
	void Update () 
	{
		if(PlayPreview)
		{

			// MoveTowards advances at most cameraMovementSpeed[CurrentLevel] units per second. The
			// Slerp eases the rotation by a fraction of twice deltaTime each frame.
			MainCamera.position = Vector3.MoveTowards(MainCamera.position,TargetPosition, Time.deltaTime *cameraMovementSpeed[CurrentLevel]);
			MainCamera.rotation = Quaternion.Slerp(MainCamera.rotation,TargetRotation,Time.deltaTime * 2);
			if(Vector3.Distance(MainCamera.position,PointGroup[index].position) < 0.5f)
			{
				index++;
				if(index== PointGroup.Length)
				{
					PlayPreview = false;
					// The index is pulled back to the last point so that the target reads below
					// stay in range. With a single point, the index goes to 1 and back to 0.
					index = index-1;


					ButtonSkip.interactable = false;
					ButtonSkip.GetComponent<Image>().enabled = false;
					Invoke("SwitchToPlay",1);

				}
				TargetPosition = PointGroup[index].position;
				TargetRotation = PointGroup[index].rotation;
			}
		}
	}

	void SwitchToPlay()
	{
		BlackImage.CrossFadeAlpha (1, 0.5f, true);
		// PreviewToPlaySwitch reverses the fade. From this call to Go takes 1 + 0.5 + 4 = 5.5
		// seconds.
		Invoke ("PreviewToPlaySwitch",1);
	}

	void PlayPreviewFunction()
	{
		PlayPreview = true;
		Invoke ("BeagleSound",0.5f);
	}

	void BeagleSound()
	{
	}
	void EnablePlayer(bool value)
	{
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().enabled = value;
		GameObject.FindWithTag ("Player").GetComponent<JumpOnSwipe> ().enabled = value;
		GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetBool ("Run",value);
	}

	void PreviewToPlaySwitch()
	{
		BlackImage.CrossFadeAlpha(0,0.5f,true);
		Camera.main.GetComponent<SmoothFollow> ().enabled = true;
		Invoke ("ReadySteadyGo",0.5f);

		// The device's tilt at this moment is stored as the player's accelerometer reference.
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().accelerometerRefrenceVal= Input.acceleration.x;
	}

	void ReadySteadyGo()
	{
		StartCoroutine (CountDownToRace ());
	}

	IEnumerator CountDownToRace()
	{
		yield return new WaitForSeconds (1f);
		BlackImage.gameObject.SetActive(false);
		CountDownText.text = "3";
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");
		
		yield return new WaitForSeconds (1f);
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");
		CountDownText.text = "2";
		
		yield return new WaitForSeconds (1f);
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");
		CountDownText.text = "1";
		
		yield return new WaitForSeconds (1f);

		// On Go, the HUD text and images fade through FadeInOut, and StartRace enables the player,
		// doors and AI dots together.
		fadeInOut.CrossFade (handle.Text, handle.Images, 1, 1);
		CountDownText.GetComponent<Animator> ().SetTrigger ("PlayOnce");
		CountDownText.text = "Go";
		StartRace ();
		yield return new WaitForSeconds (0.5f);
		StatsWindows.bToa= true;
		CountDownText.text = string.Empty;
	}

	void StartRace()
	{
		EnablePlayer (true);
		EnableAIMapDots ();
		StableDoorOpeneing ();
		AIRidersRunAnimation ();
	}

	void AIRidersRunAnimation()
	{
	}
	
	/// <summary>
	/// The button is also disabled when the fly-through ends, so SwitchToPlay runs only once. A skip
	/// before the fly-through has begun cancels its delayed start.
	/// </summary>
	public void SkipButton()
	{
		CancelInvoke ("PlayPreviewFunction");
		// Clearing the flag stops Update from moving the camera, so the fade starts from wherever
		// the camera is.
		PlayPreview = false;
		ButtonSkip.interactable = false;
		ButtonSkip.GetComponent<Image>().enabled = false;
		SwitchToPlay();


	}

	void StableDoorOpeneing()
	{
		for(int count=0;count <stableDoors.Length;count++)
		{
			stableDoors [count].openDoor = true;
		}
	}

	void StablerPosition()
	{
		// The stable point shares the level's index, so the parent needs at least currentLevel + 1
		// points.
		Stable.position = StablePositionPerLevel [UserPrefs.currentLevel].position;
		Stable.rotation = StablePositionPerLevel [UserPrefs.currentLevel].rotation;
	}

	void PreviewPerLevel()
	{
		PointGroup = refObj.GetPoints(PreviewPointsParent[UserPrefs.currentLevel],PointGroup);
		MainCamera.position = PointGroup [0].position;
		MainCamera.rotation =PointGroup [0].rotation;
	}

	void EnableAIMapDots()
	{
		for(int count =0 ; count < AIPlayerDots.Length;count++)
			AIPlayerDots [count].enabled = true;
	}

}
