/*
 * Each frame takes the path of the first set flag in the order HumanPath3, AnimalPath1 to
 * AnimalPath4, so later flags are ignored while an earlier one is set. The target moves toward its
 * current point at speed units per second, and reaching within 0.01 of it advances the index,
 * which wraps to 0 after the last point.
 */
using UnityEngine;

/// <summary>
/// Walks a target through the Refrences path its flag names, point after point, looping, until it
/// dies.
/// </summary>
public class MovementAI : MonoBehaviour
{
	public bool HumanPath3;
	public bool AnimalPath1;
	public bool AnimalPath2;
	public bool AnimalPath3;
	public bool AnimalPath4;
	public float speed = 2f;
	int pointIndex;
	Refrences refObj;
	EnemyHealthController health;

	void Start()
	{
		refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
		health = GetComponent<EnemyHealthController>();
	}

	Transform[] GetPath()
	{
		if (HumanPath3) return refObj.HumanPath3;
		if (AnimalPath1) return refObj.AnimalPath1;
		if (AnimalPath2) return refObj.AnimalPath2;
		if (AnimalPath3) return refObj.AnimalPath3;
		if (AnimalPath4) return refObj.AnimalPath4;
		return null;
	}

	void Update()
	{
		Transform[] path = GetPath();
		// A dead target, no set flag or an empty path leaves the target where it stands.
		if ((health && health.Death()) || path == null || path.Length == 0)
			return;
		// The modulo keeps the index in range if the path changes, e.g. index 4 on a 3-point path
		// reads point 1.
		Vector3 point = path[pointIndex % path.Length].position;
		transform.position = Vector3.MoveTowards(transform.position, point, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, point) < 0.01f)
			pointIndex = (pointIndex + 1) % path.Length;
	}
}
