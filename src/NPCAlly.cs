/*
 * Companion NPC that wanders, flees or follows the player by moving its rigidbody forward at one
 * of three speeds given to setParameters. Each move first switches the animator to locomotion, but
 * only after useAnimator(true) has been called.
 */
using UnityEngine;

public class NPCAlly : NPC {
	
	private float casualMoveSpeed;
	private float followMoveSpeed;
	private float escapeMoveSpeed;
	
	protected float turnSpeed;
	protected Vector3 turnAngle;
	
	private bool isAnimatorPresent;
	
	
	public void setParameters(float casualSpeed, float followSpeed, float escapeSpeed, float turnSpeed)
	{
		casualMoveSpeed = casualSpeed;
		followMoveSpeed = followSpeed;
		escapeMoveSpeed = escapeSpeed;
		
		this.turnSpeed = turnSpeed;
		// Only the direction matters, because navigate normalizes this to (0, 1, 0); the 30 has no
		// effect.
		turnAngle.Set(0f, 30f, 0f);
	}
	
	
	public override void navigate()
	{
		// The Animator is used here, in goAway and in followPlayer only if useAnimator(true) was
		// called.
		if(isAnimatorPresent && !NPCAnim.currentAnimationEquals("IsLocomotion"))
			NPCAnim.locomotionAnimation();
		
		NPCRigidbody.MovePosition(NPCRigidbody.position + (NPCTransform.forward * Time.deltaTime * casualMoveSpeed));
		// Turns turnSpeed degrees about Y per call, not scaled by deltaTime: turnSpeed 2 at 50
		// calls a second is 100 degrees a second, which traces a steady circle.
		NPCRigidbody.MoveRotation(NPCRigidbody.rotation * Quaternion.Euler(turnAngle.normalized * turnSpeed));
	}
	
	
	public void goAway()
	{
		if(isAnimatorPresent && !NPCAnim.currentAnimationEquals("IsLocomotion"))
			NPCAnim.locomotionAnimation();
		
		NPCRigidbody.MovePosition(NPCTransform.position + (NPCTransform.forward * Time.deltaTime * escapeMoveSpeed));
	}
	
	
	public void followPlayer()
	{
		if(isAnimatorPresent && !NPCAnim.currentAnimationEquals("IsLocomotion"))
			NPCAnim.locomotionAnimation();
		
		// Needs playerTransform, which getPlayer sets.
		UtilityFunctions.lookAtTarget(NPCTransform, playerTransform, turnSpeed);
		NPCRigidbody.MovePosition(NPCTransform.position + (NPCTransform.forward * Time.deltaTime * followMoveSpeed));
	}
	
	
	public void useAnimator(bool toggle)
	{
		isAnimatorPresent = toggle;
	}
}
