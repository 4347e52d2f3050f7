using UnityEngine;

public class TakeOff : StateMachineBehaviour {
	
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        SingeltonBase<SoundManager>.Instance.stopRunSound();
	}
	
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // With mission count zero the attack view stays on and SmoothFollow is left as it was.
        if (Variables.currentMissionCount != 0) { //disable zoom view after opening wings.
			GameObject.FindWithTag("Player").transform.GetComponentInChildren<GrabLogic>().switchToAttackView = false;
			Camera.main.GetComponent<SmoothFollow>().enabled = true;
		}

		// Time scale returns to 1 on every exit, whatever the mission count.
		Time.timeScale = 1;
	}
}
