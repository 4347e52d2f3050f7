// Stand-in for the iTween plug-in: moves, turns or punches a transform over a time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Rotate, Punch }

	Kind kind;
	Vector3 start;
	Vector3 amount;
	Quaternion startRotation;
	float duration;
	float elapsed;

	static void Add(GameObject target, Kind kind, Vector3 start, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.start = start;
		tween.amount = amount;
		tween.startRotation = target.transform.rotation;
		tween.duration = time;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Add(target, Kind.Move, target.transform.position, position - target.transform.position, time);
	}

	/// <summary>
	/// Turns by these values in degrees directly, while iTween's RotateBy multiplies its amount by
	/// 360, as full turns.
	/// </summary>
	public static void RotateBy(GameObject target, Vector3 degrees, float time)
	{
		Add(target, Kind.Rotate, Vector3.zero, degrees, time);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Add(target, Kind.Punch, target.transform.localScale, amount, time);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp(elapsed / duration, 0f, 1f);
		if (kind == Kind.Move)
			transform.position = start + amount * t;
		else if (kind == Kind.Rotate)
			transform.rotation = startRotation * Quaternion.Euler(amount * t);
		else
			transform.localScale = start + amount * (Mathf.Sin(t * Mathf.PI * 4f) * (1f - t));
		if (t >= 1f)
			Destroy(this);
	}
}
