/*
 * Quest NPC that alternates walking and idling: setParameters starts a repeating timer that flips
 * isMove, and navigate walks forward or idles according to that flag.
 */
using UnityEngine;

public class NPCQuest : NPC {
	
	private Vector3 rotationAngle;
	private float casualMoveSpeed;
	
	protected bool isMove;
	
	
	public void setParameters(float moveSpeed, float walkInterval)
	{
		casualMoveSpeed = moveSpeed;
		rotationAngle.Set(0f, 0.5f, 0f);
		
		//Changes walk to Idle v.v.
		InvokeRepeating("changeMoveStatus", walkInterval, walkInterval);
		// isMove starts true, so the first toggle after walkInterval seconds stops the NPC;
		// calling setParameters twice starts a second timer.
		isMove = true;
	}
	
	
	public override void navigate()
	{
		if(isMove)
		{
			if(!NPCAnim.currentAnimationEquals("IsLocomotion"))
				NPCAnim.locomotionAnimation();
			
			NPCTransform.Translate(0f, 0f, casualMoveSpeed * Time.deltaTime);
		}
		
		if(!isMove)
		{
			if(!NPCAnim.currentAnimationEquals("IsIdle"))
				NPCAnim.idleAnimation();
		}
	}
	
	public virtual void giveChallenge(int areaID)
	{
		
	}
	
	
	public virtual void acceptChallenge(string obj)
	{
		
	}
	
	
	public void changeMoveStatus()
	{
		isMove = !isMove;
		
		if(isMove)
			iTween.RotateBy(NPCObject, rotationAngle, 1.0f);
	}
}
