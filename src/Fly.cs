using UnityEngine;

public class Fly : StateMachineBehaviour {

	   // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

        SingeltonBase<SoundManager>.Instance.stopRunSound();
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // Leaving flight clears Jump and lets the tagged Player's GrabLogic attack again; a
        // missing Player or GrabLogic throws here.
        animator.SetBool("Jump", false);
        GameObject.FindWithTag("Player").GetComponentInChildren<GrabLogic>().allowToAttackAgain = true;
	}
}
