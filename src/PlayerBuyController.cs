using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected player's price, the buy panel while it is locked and the upgrade panel once
/// it is unlocked.
/// </summary>
public class PlayerBuyController : MonoBehaviour
{
	public GameObject buyPanel;
	public GameObject upgradePanel;

	public void setBuyPanel()
	{
		GameObject.FindWithTag("lbl_WolfPrice").GetComponent<Text>().text = Constants.PLAYER_PRICES[UserPrefs.playerID].ToString();
		buyPanel.SetActive(!UserPrefs.playerUnlockArray[UserPrefs.playerID]);
	}

	public void setUpgradePanel()
	{
		upgradePanel.SetActive(UserPrefs.playerUnlockArray[UserPrefs.playerID]);
	}
}
