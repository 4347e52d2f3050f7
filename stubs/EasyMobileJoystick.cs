// Stand-in for the on-screen joystick asset: a touch that begins in the left eighth of the screen
// steers by its offset from where it began, over radius pixels, each axis within -1..1.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 position;
	public bool enableJoyStick;
	public float radius = 100f;
	int fingerId = -1;
	Vector2 origin;

	void Update()
	{
		position = Vector2.zero;
		if (!enableJoyStick)
			return;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && touch.position.x < Screen.width / 8f)
			{
				fingerId = touch.fingerId;
				origin = touch.position;
			}
			if (touch.fingerId != fingerId)
				continue;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				fingerId = -1;
				continue;
			}
			Vector2 offset = (touch.position - origin) / radius;
			position = new Vector2(Mathf.Clamp(offset.x, -1f, 1f), Mathf.Clamp(offset.y, -1f, 1f));
		}
	}
}
