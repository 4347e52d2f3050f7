// Stand-in for the game analytics service: design events are logged here only.
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("Analytics: " + eventName);
	}
}
