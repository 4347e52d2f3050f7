using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the menus one at a time in their order (main menu, mode selection, player selection) and
/// loads the gameplay scene after the last one.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	public static bool Avaliable = true;
	public GameObject[] menus;
	public bool isVehicleMenuPresent;
	int menuIndex;
	GameObject shownMenu;

	void Start()
	{
		if (menus != null && menus.Length > 0)
			ShowMenu(0);
	}

	void ShowMenu(int index)
	{
		menuIndex = index;
		shownMenu = Instantiate(menus[index]) as GameObject;
	}

	public void SwitchNextMenu()
	{
		Destroy(shownMenu);
		if (menuIndex + 1 < menus.Length)
			ShowMenu(menuIndex + 1);
		else
			StartCoroutine(LoadScene(1));
	}

	public void SwitchPreviousMenu(int steps = 1)
	{
		Destroy(shownMenu);
		ShowMenu(Mathf.Max(menuIndex - steps, 0));
	}

	/// <summary>
	/// Waits in real time, since the game may be paused at time scale 0.
	/// </summary>
	public IEnumerator LoadScene(int seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end)
			yield return null;
		Application.LoadLevel("FuriousLionAttack");
	}
}
