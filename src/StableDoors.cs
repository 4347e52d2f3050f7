using UnityEngine;

/// <summary>
/// Swings a stable door open to plus or minus Angle, depending on which way the player faced when
/// it was looked up.
/// </summary>
public class StableDoors : MonoBehaviour
{
    [HideInInspector]
    public bool openDoor;                         //Open Door State
    private Transform Player;                     //player access
    private float PlayerYAngle;                   //acess player rotation on y- axis
    public float Angle;                           //Angle defining default value

    void Start()
    {
        // The player is looked up after one second, once it has spawned.
        Invoke("GetPlayer", 1.0f);                                          //access player after 1 sec
    }

    void GetPlayer()
    {
        Player = GameObject.FindWithTag("Player").transform;
        // The facing is read once here and is not updated afterwards.
        PlayerYAngle = Player.localEulerAngles.y;
    }

    void Update()
    {
        if (openDoor)
        {
            // A yaw within 50 of 0 (read as 0 to 50 or 310 to 360) opens the door to +Angle, and a
            // yaw from 100 to 200 opens it to -Angle. Other yaw values leave the door closed.
            if (PlayerYAngle <= 50.0f || PlayerYAngle >= 310.0f)                   //forward player direction
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0.0f, Angle, 0.0f), Time.deltaTime * 6.0f);
            else if (PlayerYAngle >= 100.0f && PlayerYAngle <= 200.0f)             //played travel in opposite direction
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0.0f, -Angle, 0.0f), Time.deltaTime * 6.0f);
        }
    }
}
