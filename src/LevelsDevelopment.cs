/*
 * On Start, spawns the data prefab for the chosen mode at the world origin and keeps the clone in
 * currentLevelData. Free mode also sets the shared level index to -1; otherwise that index picks
 * the allLevelsData entry and must be within its bounds.
 */
using UnityEngine;

public class LevelsDevelopment : MonoBehaviour 
{
	public GameObject[] allLevelsData;
	public GameObject freeModeData;
	public GameObject[] humans;
	public GameObject shooter;
	public GameObject stag;
	public GameObject rabbit;
	public GameObject wolf;
	public GameObject fox;
	public GameObject bear;

	[HideInInspector]
	public GameObject currentLevelData;


	void Start () 
	{
	
		GetData ();
	}
	
	void Update () 
	{
	
	}


	void GetData()
	{

			if (Variables.currentModeType == Variables.ModeType.FREEMODE) {
			UserPrefs.currentLevel = -1;
			currentLevelData = Instantiate (freeModeData, Vector3.zero, Quaternion.identity) as GameObject;
		} else {
			currentLevelData = Instantiate (allLevelsData [UserPrefs.currentLevel], Vector3.zero, Quaternion.identity) as GameObject;
		}
	}
}
