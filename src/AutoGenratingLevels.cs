/*
 * Builds random placements for level targets. On Awake it records how many prefabs Objects holds
 * and calls Restart when the shared AutoLevelsDataSave.LevelRestart flag is set.
 */
using UnityEngine;

public class AutoGenratingLevels : MonoBehaviour
{
    public GameObject[] Objects;
    public Vector3 MaxPosition;
    public Vector3 MinPosition;
    public Vector3 MaxRotation;
    public Vector3 MinRotation;


    int Length;
    int RandomNumber;
    Vector3[] TargetPosition;
    Quaternion[] TargetRotation;
    // Use this for initialization
    void Awake()
    {
    
       Length = Objects.Length;

        if (AutoLevelsDataSave.LevelRestart == true)
        {
            Restart();
        }
        else
        {
    
        }
        
    }
    void Restart()
    {

    }
  
    void LevelIstTime(int TargetNumbers)
    {
        // The int overload of Random.Range excludes its maximum, so RandomNumber is a valid index
        // from 0 to Length - 1.
        RandomNumber = Random.Range(0, Length);

        for (int i = 0; i < TargetNumbers; i++)
        {
            // The float overload is inclusive, so each axis lies within [Min, Max].
            TargetPosition[i] = new Vector3(Random.Range(MinPosition.x, MaxPosition.x), Random.Range(MinPosition.y, MaxPosition.y), Random.Range(MinPosition.z, MaxPosition.z));
            TargetRotation[i] = Quaternion.Euler(Random.Range(MinRotation.x, MaxRotation.x), Random.Range(MinRotation.y, MaxRotation.y), Random.Range(MinRotation.z, MaxRotation.z));
        }
    }
    void SingleTypeTarget(int TargetNumbers)
    {
        for (int i = 0; i < TargetNumbers; i++)
        {
        }
    }
}
