/// <summary>
/// The Manager's pause handler.
/// </summary>
public class PauseResume : Resume
{
	public void UnFreeze()
	{
		Variables.isPaused = false;
	}
}
