/*
 * When a collider tagged AIHorses enters this trigger, its Animator's Walk flag is cleared.
 */
using UnityEngine;

public class HorseStable : MonoBehaviour {
    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("AIHorses"))
        {
            collide.GetComponent<Animator>().SetBool("Walk", false);
        }
    }
}
