/*
 * Tracks the last collider to enter the player's attack trigger as the current target, and plays
 * the attack particle effects on request. Start finds the Hud's EventHandler. Leaving a Monster or
 * Archer hides the enemy health bar through that handler.
 */
using UnityEngine;

public class PlayerAttackController : MonoBehaviour 
{
	private GameObject target;
	private EventHandler handler;
    public ParticleSystem fireBallAfterEffect;
    public ParticleSystem fireBreath;
    public ParticleSystem weaponAfterEffect;
    
	public GameObject Target
	{
		get{return target;}
	}

	void Start () 
    {
		handler = GameObject.FindGameObjectWithTag("Hud").GetComponent<EventHandler>();
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) 
    {
		target = other.gameObject;
	}

	void OnTriggerExit(Collider other)
    {
		// Any exit clears the target, even if another collider is still inside the trigger.
		target = null;
		if(other.gameObject.tag.Equals("Monster") || other.gameObject.tag.Equals("Archer"))
        {
			handler.hideEnemyHealthBar();
		}
	}

	public void landAttack()
    {
        if (target != null){
            if (target.tag.Equals("Monster")){
            }
            else if (target.tag.Equals("Archer")){
            }
        }
    }

    public void throwFireBreath()
    {
        fireBreath.Play();
    }

    public void hitEffect()
    {
        fireBallAfterEffect.Play();
    }

    public void weaponHitEffect()
    {
        // This guard keeps repeated hits from restarting the effect while it still plays.
        if(!weaponAfterEffect.isPlaying)
        {
            weaponAfterEffect.Play();
        }
            
    }

    public void FireBall()
    {
    }
}
