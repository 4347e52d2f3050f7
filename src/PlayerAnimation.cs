/*
 * Thin wrapper over the player's Animator that sets its bool parameters by name and reads bool and
 * float parameters back.
 */
using UnityEngine;

public class PlayerAnimation {
	
	private Animator playerAnim;
	
	
	public PlayerAnimation(Animator animator)
	{
		playerAnim = animator;
	}
	
	
	/// <summary>
	/// Exposes the Animator directly for callers that need more than these setters.
	/// </summary>
	public Animator GetAnimator()
	{
		return playerAnim;
	}
	
	
	public bool GetCurrentAnimationState(string animationState)
	{
		return playerAnim.GetBool(animationState);
	}
	
	public float GetAnimationStateFloat(string animationState)
	{
		return playerAnim.GetFloat(animationState);
	}
	
	
	/* ------------ Animation Functions ------------ */
	
	public void IdleAnimation()
	{
		// Clears only Run, Walk and Jump; FastRun and SlowRun keep whatever was last set.
		playerAnim.SetBool("Run", false);
		playerAnim.SetBool("Walk", false);
		playerAnim.SetBool("Jump", false);
	}
	
	public void WalkAnimation()
	{
		playerAnim.SetBool("Walk", true);
	}
	
	public void RunAnimation()
	{
		playerAnim.SetBool("Run", true);
	}
	
	public void JumpAnimation()
	{
		playerAnim.SetBool("Jump", true);
	}

	public void FastRunAnimation()
	{
		playerAnim.SetBool("FastRun", true);
	}

	public void SlowRunAnimation()
	{
		playerAnim.SetBool("SlowRun", true);
	}

}
