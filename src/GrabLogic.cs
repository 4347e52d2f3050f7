using UnityEngine;

/// <summary>
/// The player's bite: after the attack button, the first living enemy whose body (not a trigger,
/// such as a hunter's range) is in this trigger takes one hit.
/// </summary>
public class GrabLogic : MonoBehaviour
{
	public bool allowToAttackAgain = true;
	public bool switchToAttackView;
	public bool AttackAccomplished;

	void OnTriggerStay(Collider other)
	{
		if (!AttackAccomplished || other.isTrigger)
			return;
		EnemyHealthController enemy = other.GetComponent<EnemyHealthController>();
		if (enemy && !enemy.Death())
		{
			enemy.reduceHealth();
			AttackAccomplished = false;
		}
	}
}
