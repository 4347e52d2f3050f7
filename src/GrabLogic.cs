using UnityEngine;

/// <summary>
/// The player's bite: after the attack button, the first living enemy in this trigger takes one
/// hit.
/// </summary>
public class GrabLogic : MonoBehaviour
{
	public bool allowToAttackAgain = true;
	public bool switchToAttackView;
	public bool AttackAccomplished;

	void OnTriggerStay(Collider other)
	{
		if (!AttackAccomplished)
			return;
		EnemyHealthController enemy = other.GetComponent<EnemyHealthController>();
		if (enemy && !enemy.Death())
		{
			enemy.reduceHealth();
			AttackAccomplished = false;
		}
	}
}
