using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour
{
	/// <summary>
	/// Fades every text and image to alpha over duration seconds of real time.
	/// </summary>
	public void CrossFade(Text[] texts, Image[] images, float alpha, float duration)
	{
		foreach (Text text in texts)
			text.CrossFadeAlpha(alpha, duration, true);
		foreach (Image image in images)
			image.CrossFadeAlpha(alpha, duration, true);
	}
}
