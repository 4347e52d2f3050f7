using UnityEngine;

/// <summary>
/// A trigger on level 1: the player entering it is shown how to attack.
/// </summary>
public class AttackTutorial : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
			GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>().attackPopup.SetActive(true);
	}
}
