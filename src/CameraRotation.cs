/// <summary>
/// The follow camera's requested yaw and height.
/// </summary>
public class CameraRotation
{
	public static float x;
	public static float y;
	public static float rotationFactor;
}
