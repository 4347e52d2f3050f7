using UnityEngine;

/// <summary>
/// The shared UI sprites, looked up by name.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
	public Sprite[] sprites;

	public Sprite GetSprite(string name)
	{
		foreach (Sprite sprite in sprites)
		{
			if (sprite.name == name)
				return sprite;
		}
		return null;
	}
}
