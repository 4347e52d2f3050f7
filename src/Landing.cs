using UnityEngine;

public class Landing : StateMachineBehaviour {
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Speed drops to 3 during landing; exit always sets a fixed 7, not whatever speed was set
        // before landing.
        animator.GetComponent<PlayerController>().translateSpeed = 3.0f;
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<PlayerController>().translateSpeed = 7.0f;
    }
}
