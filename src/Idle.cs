/*
 * Entering idle clears the Walk, Attack and Run animator bools, so none stays set.
 */
using UnityEngine;

public class Idle : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Walk", false);
        animator.SetBool("Attack", false);
        animator.SetBool("Run", false);
    }
}
