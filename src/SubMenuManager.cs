using UnityEngine;

public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	/// <summary>
	/// Shows the background inside the open LevelExit panel, so it goes away with the panel.
	/// </summary>
	public void EnableBackground()
	{
		GameObject.FindWithTag("LevelExit").transform.Find("Background").gameObject.SetActive(true);
	}
}
