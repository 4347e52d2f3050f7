using UnityEngine;

/// <summary>
/// Gives a manager one live instance: the one in the scene, or a new object named after it. A
/// scene change destroys it, and the next use finds or makes it again.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
