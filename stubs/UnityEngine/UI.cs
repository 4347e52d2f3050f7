// Stand-in for the Unity engine (UnityEngine.UI): graphics, text, images, buttons and scrollbars.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public float alpha => color.a;

		// Moves color.a to the target over the duration (at once for 0), in real time when ignoreTimeScale.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => EngineHost.CrossFade(this, alpha, duration, ignoreTimeScale);
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Scrollbar : Behaviour
	{
		float v;
		public float value { get => v; set => v = Mathf.Clamp01(value); }
	}
}
