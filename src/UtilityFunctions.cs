using UnityEngine;

public class UtilityFunctions
{
	/// <summary>
	/// Turns self about y toward target, turnSpeed scaled by the frame time.
	/// </summary>
	public static void lookAtTarget(Transform self, Transform target, float turnSpeed)
	{
		Vector3 direction = target.position - self.position;
		direction.y = 0f;
		self.rotation = Quaternion.Slerp(self.rotation, Quaternion.LookRotation(direction), turnSpeed * Time.deltaTime);
	}
}
