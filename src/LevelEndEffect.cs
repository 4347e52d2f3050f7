/*
 * On the player's trigger entry, hands the camera from its follow script to a lerp toward the
 * player's "LevelEnd" child at half time scale, and restores both two scaled seconds later.
 */
using UnityEngine;

public class LevelEndEffect : MonoBehaviour
{
    private SmoothFollow MainCamera;
    private Transform LevelEndEffectPoint;
    private Refrences refObj;
    private bool EndEffect;

    void Start()
    {
        // Lookups run 0.2 seconds later; FixedUpdate reads them only after EndEffect is set by the
        // trigger.
        Invoke("Start2", 0.2f);
    }
    void Start2()
    {
        MainCamera = Camera.main.GetComponent<SmoothFollow>();
        refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        LevelEndEffectPoint = refObj.Player.transform.FindChild("LevelEnd");
    }
    void FixedUpdate()
    {
        if (EndEffect)
        {
            MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, LevelEndEffectPoint.position, Time.fixedDeltaTime * 10);
            MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, LevelEndEffectPoint.rotation, Time.fixedDeltaTime * 10);
        }
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            MainCamera.enabled = false;
            EndEffect = true;
            Time.timeScale = 0.5f;
            // Invoke counts scaled time, so at 0.5 scale this fires after about four real seconds.
            Invoke("ReturnBack", 2.0f);
        }
    }

    void ReturnBack()
    {
        MainCamera.enabled = true;
        EndEffect = false;
        Time.timeScale = 1.0f;

    }
}
