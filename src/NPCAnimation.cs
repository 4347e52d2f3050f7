/*
 * Wraps an Animator with named setters for the idle, locomotion, move, attack and death
 * parameters, plus reads of its bool and float parameters.
 */
using UnityEngine;

public class NPCAnimation {
	
	private Animator NPCAnim;

	
	public NPCAnimation(Animator animator)
	{
		NPCAnim = animator;
	}
	
	
	public void turnOnAnimator()
	{
		NPCAnim.enabled = true;
	}
	
	public void turnOffAnimator()
	{
		NPCAnim.enabled = false;
	}
	
	/// <summary>
	/// Reads a bool parameter, not the playing state, so the result reflects what the setters last
	/// wrote.
	/// </summary>
	public bool currentAnimationEquals(string animationState)
	{
		return NPCAnim.GetBool(animationState);
	}
	
	public float currentAnimationBlendEquals(string animationState)
	{
		return NPCAnim.GetFloat(animationState);
	}
	
	public void idleAnimation()
	{
		NPCAnim.SetBool("IsIdle", true);
		NPCAnim.SetBool("IsLocomotion", false);
		NPCAnim.SetBool("IsAttack",false);
	}
	
	public void locomotionAnimation()
	{
		NPCAnim.SetBool("IsIdle", false);
		NPCAnim.SetBool("IsLocomotion", true);
		NPCAnim.SetBool("IsAttack",false);
	}
	
	/// <summary>
	/// IsLocomotion is not cleared here, so after locomotionAnimation both IsLocomotion and IsMove
	/// can be true.
	/// </summary>
	public void moveAnimation()
	{
		NPCAnim.SetBool("IsIdle", false);
		NPCAnim.SetBool("IsMove", true);
		NPCAnim.SetBool("IsAttack",false);
	}
	
	public void setLocomotionSpeed(float speed)
	{
		NPCAnim.SetFloat("Speed", speed);
	}
	
	public void attackAnimation()
	{
		NPCAnim.SetTrigger("IsAttack");
	}
	
	public void deathAnimation()
	{
		NPCAnim.SetBool("IsIdle", false);
		NPCAnim.SetBool("IsLocomotion", false);
		NPCAnim.SetBool("IsAttack",false);
		NPCAnim.SetBool("IsDeath",true);
	}
	
	private bool isAnimationAvailable(string layerName, string animationName)
	{
		// GetLayerIndex gives -1 for an unknown layer name, and HasState takes the state name as a
		// hash.
		return (NPCAnim.HasState(NPCAnim.GetLayerIndex(layerName), Animator.StringToHash(animationName)));
	}
}
