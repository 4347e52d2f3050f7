using UnityEngine;

public class BuyPopUpController : MonoBehaviour
{
	public const string UnlockAllPackage = "unlock_all_players";

	/// <summary>
	/// Buys the unlock-all package: once paid, every player is unlocked and ads are off.
	/// </summary>
	public void purchasePackage()
	{
		if (SingletonForScripts<StoreManager>.Instance.BuyProduct(UnlockAllPackage))
		{
			for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
				UserPrefs.playerUnlockArray[i] = true;
			UserPrefs.isIgnoreAds = true;
			UserPrefs.Save();
		}
	}
}
