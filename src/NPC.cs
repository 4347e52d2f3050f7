/*
 * Base for non-player characters, holding their own transform, rigidbody and animation wrapper
 * plus the player's transform. initializeComponents must run before a subclass's navigate, and
 * getPlayer must run before anything reads playerTransform; isActive starts false after
 * initialization.
 */
using UnityEngine;

public class NPC : MonoBehaviour {
	
	protected GameObject NPCObject;
	protected Transform NPCTransform;
	protected Rigidbody NPCRigidbody;
	protected NPCAnimation NPCAnim;
	
	protected GameObject playerObject;
	protected Transform playerTransform;
	
	protected bool isActive;
	
	
	/// <summary>
	/// Empty here; subclasses supply the per-frame movement.
	/// </summary>
	public virtual void navigate(){ }
	
	
	public void initializeComponents()
	{
		NPCObject = this.gameObject;
		NPCTransform = this.transform;
		
		NPCRigidbody = this.GetComponent<Rigidbody>();
		NPCAnim = new NPCAnimation(this.GetComponent<Animator>());
		
		isActive = false;
	}
	
	
	public void getPlayer()
	{
		playerObject= GameObject.FindWithTag("Player");
		playerTransform = playerObject.transform;
	}
	
	public NPCAnimation getNPCAnimation()
	{
		return NPCAnim;
	}
	
	public void setActiveStatus(bool toggle)
	{
		isActive = toggle;
	}
}
