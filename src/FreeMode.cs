/*
 * Respawns animals and human characters at random spawn points in free mode. Start runs only when
 * Variables.currentModeType is FREEMODE, and fills the seven spawn-point arrays through
 * Refrences.GetPoints on the object tagged Manager. Each public respawn method first calls a
 * ReturnSpawnPoints overload, which writes the chosen point into the shared position and rotation
 * fields. It then instantiates its prefab there. The respawn methods therefore rely on Start
 * having run in free mode, and the fields hold only the most recent pick.
 */
using UnityEngine;

public class FreeMode : MonoBehaviour
{
    public Transform animal1SpawnPointParent;
    public Transform animal2SpawnPointParent;
    public Transform animal3SpawnPointParent;
    public Transform animal4SpawnPointParent;
    public Transform human1SpawnPointParent;
    public Transform human2SpawnPointParent;
    public Transform human3SpawnPointParent;

    /// <summary>
    /// Filled in Start and left null when the mode is not FREEMODE.
    /// </summary>
    Transform[] animal1SpawnPoint;
    Transform[] animal2SpawnPoint;
    Transform[] animal3SpawnPoint;
    Transform[] animal4SpawnPoint;
    Transform[] human1SpawnPoint;
    Transform[] human2SpawnPoint;
    Transform[] human3SpawnPoint;

    public GameObject stag;
    public GameObject hunter;
    public GameObject rabbit;
    public GameObject wolf;
    public GameObject bear;
    public GameObject fox;

    public GameObject male1;
    public GameObject male2;
    public GameObject male3;
    public GameObject female1;
    public GameObject female2;
    public GameObject male4;
    public GameObject male5;
    /// <summary>
    /// HumansRespawn matches these fragments with Contains, testing them in the order male1 to
    /// male5, and the first match wins.
    /// </summary>
    string male1Name="Barney";
    string male2Name = "Carl";
    string male3Name = "David";
    string female1Name = "Lara_Female";
    string female2Name = "Sarah_Female";
    string male4Name = "Eric";
    string male5Name = "Fred";


    /// <summary>
    /// Output slots that ReturnSpawnPoints sets and the calling respawn method reads straight away.
    /// </summary>
    Vector3 position;
    Quaternion rotation;
    /// <summary>
    /// Reused within one ReturnSpawnPoints call: it first holds the group choice and then the index
    /// within that group.
    /// </summary>
    int randomNumber;
    Refrences refObj;
    // Use this for initialization
    void Start()
    {
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            // FindWithTag returns one active object with the tag, so the scene needs exactly one
            // Manager carrying a Refrences component.
            refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
            animal1SpawnPoint = refObj.GetPoints(animal1SpawnPointParent, animal1SpawnPoint);
            animal2SpawnPoint = refObj.GetPoints(animal2SpawnPointParent, animal2SpawnPoint);
            animal3SpawnPoint = refObj.GetPoints(animal3SpawnPointParent, animal3SpawnPoint);
            animal4SpawnPoint = refObj.GetPoints(animal4SpawnPointParent, animal4SpawnPoint);
            human1SpawnPoint = refObj.GetPoints(human1SpawnPointParent, human1SpawnPoint);
            human2SpawnPoint = refObj.GetPoints(human2SpawnPointParent, human2SpawnPoint);
            human3SpawnPoint = refObj.GetPoints(human3SpawnPointParent, human3SpawnPoint);
        }
    }
    /// <summary>
    /// Hunters spawn from the human groups, not the animal ones.
    /// </summary>
    public void HunterRespawn()
    {
        ReturnSpawnPoints(human1SpawnPoint, human2SpawnPoint, human3SpawnPoint);
        Instantiate(hunter, position, rotation);
    }
    public void StagRespawn()
    {
        ReturnSpawnPoints(animal1SpawnPoint, animal2SpawnPoint, animal3SpawnPoint, animal4SpawnPoint);
        Instantiate(stag, position, rotation);
    }
    public void BearRespawn()
    {
        ReturnSpawnPoints(animal1SpawnPoint, animal2SpawnPoint, animal3SpawnPoint, animal4SpawnPoint);
        Instantiate(bear, position, rotation);
    }
    public void WolfRespawn()
    {
        ReturnSpawnPoints(animal1SpawnPoint, animal2SpawnPoint, animal3SpawnPoint, animal4SpawnPoint);
        Instantiate(wolf, position, rotation);
    }
    public void RabbitRespawn()
    {
        ReturnSpawnPoints(animal1SpawnPoint, animal2SpawnPoint, animal3SpawnPoint, animal4SpawnPoint);
        Instantiate(rabbit, position, rotation);
    }
    public void FoxRespawn()
    {
        ReturnSpawnPoints(animal1SpawnPoint, animal2SpawnPoint, animal3SpawnPoint, animal4SpawnPoint);
        Instantiate(fox, position, rotation);
    }
    /// <summary>
    /// The name is matched by substring, so a clone name such as "Carl(Clone)" still selects male2.
    /// If no fragment matches, a spawn point is still drawn but nothing is instantiated.
    /// </summary>
    public void HumansRespawn(string name)
    {
        ReturnSpawnPoints(human1SpawnPoint, human2SpawnPoint, human3SpawnPoint);
         if (name.Contains(male1Name))
        {
            Instantiate(male1, position, rotation);
        }
        else if (name.Contains(male2Name))
        {
            Instantiate(male2, position, rotation);
        }
        else if (name.Contains(male3Name))
        {
            Instantiate(male3, position, rotation);
        }
        else if (name.Contains(female1Name))
        {
            Instantiate(female1, position, rotation);

        }
        else if (name.Contains(female2Name))
        {
            Instantiate(female2, position, rotation);
        }
        else if (name.Contains(male4Name))
        {
            Instantiate(male4, position, rotation);
        }
        else if (name.Contains(male5Name))
        {
            Instantiate(male5, position, rotation);
        }
    }
    /// <summary>
    /// Picks one of three groups with equal odds and then a point within it, so points in smaller
    /// groups come up more often. With 2, 4 and 4 points, each point in group1 has a 1/3 × 1/2 =
    /// 1/6 chance, and each other point has 1/12. Every group needs at least one point, because
    /// Random.Range(0, 0) returns 0 and indexing an empty array throws.
    /// </summary>
    void ReturnSpawnPoints(Transform[] group1, Transform[] group2, Transform[] group3)
    {
        randomNumber = Random.Range(0, 3);
        if (randomNumber == 0)
        {
            randomNumber = Random.Range(0, group1.Length);
            position = group1[randomNumber].position;
            rotation = group1[randomNumber].rotation;
        }
        else if (randomNumber == 1)
        {
            randomNumber = Random.Range(0, group2.Length);
            position = group2[randomNumber].position;
            rotation = group2[randomNumber].rotation;
        }
        else if (randomNumber == 2)
        {
            randomNumber = Random.Range(0, group3.Length);
            position = group3[randomNumber].position;
            rotation = group3[randomNumber].rotation;
        }
    }
    /// <summary>
    /// Same two-step draw over four groups. Random.Range(0, 4) yields 0 to 3, so each group has a
    /// 1/4 chance before a point is chosen within it.
    /// </summary>
    void ReturnSpawnPoints(Transform[] group1, Transform[] group2, Transform[] group3, Transform[] group4)
    {
        randomNumber = Random.Range(0, 4);
        if (randomNumber == 0)
        {
            randomNumber = Random.Range(0, group1.Length);
            position = group1[randomNumber].position;
            rotation = group1[randomNumber].rotation;
        }
        else if (randomNumber == 1)
        {
            randomNumber = Random.Range(0, group2.Length);
            position = group2[randomNumber].position;
            rotation = group2[randomNumber].rotation;
        }
        else if (randomNumber == 2)
        {
            randomNumber = Random.Range(0, group3.Length);
            position = group3[randomNumber].position;
            rotation = group3[randomNumber].rotation;
        }
        else if (randomNumber == 3)
        {
            randomNumber = Random.Range(0, group4.Length);
            position = group4[randomNumber].position;
            rotation = group4[randomNumber].rotation;
        }
    }
}
