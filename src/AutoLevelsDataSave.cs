using UnityEngine;

/// <summary>
/// Static fields hold level data that persists across scene loads.
/// </summary>
public class AutoLevelsDataSave : MonoBehaviour {
 public static Vector3[] Positions;
 public static Quaternion[] rotations;
 public static int NumberOfTargets;
 public static int TargetIndex;
 public static bool LevelRestart;

    // Use this for initialization
    void Start () {
   
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
