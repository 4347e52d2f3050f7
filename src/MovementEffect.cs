using UnityEngine;

/// <summary>
/// Slides a HUD window toward point A while bToa is set.
/// </summary>
public class MovementEffect : MonoBehaviour
{
	public bool bToa;
	public Vector2 A;
	public float speed = 5f;

	void Update()
	{
		if (bToa)
		{
			RectTransform rect = GetComponent<RectTransform>();
			rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, A, Time.deltaTime * speed);
		}
	}
}
