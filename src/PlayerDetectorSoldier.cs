using UnityEngine;

/// <summary>
/// The hunter's shot: while this component is enabled and the Player is inside the hunter's
/// trigger sphere, the player loses damage from the health bar once every fireRate seconds of game
/// time.
/// </summary>
public class PlayerDetectorSoldier : MonoBehaviour
{
	public float damage = 0.1f;
	public float fireRate = 1f;
	private float nextShot;
	private EventHandler handler;

	void Start()
	{
		handler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
	}

	void OnTriggerStay(Collider other)
	{
		if (!enabled || !other.CompareTag("Player") || Time.time < nextShot)
			return;
		nextShot = Time.time + fireRate;
		handler.reduceHealth(damage);
	}
}
