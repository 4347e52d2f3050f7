/*
 * Handles the player-selection menu. Awake fades the menu in from transparent to opaque over 0.5
 * seconds. onBtnClick picks an action by the clicked object's name: back, play, restore purchases,
 * a rewarded ad for free coins, or unlock all. A name it does not match does nothing. Each matched
 * action plays the click sound, then sets the sound state back to NONE.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionMenuButtonHandler : MonoBehaviour
{

	// button handler for menu buttons, unlock all, restore, back, play buttton, free coins button

	Image[] Images;
	Text[] Text;
	FadeInOut fadeInOut;
	void Awake()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Start");
		Images = GetComponentsInChildren<Image>();
		Text = GetComponentsInChildren<Text>();


		fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
		// The zero-duration fade to alpha 0 sets the starting point, so the next call animates
		// from fully transparent to opaque.
		fadeInOut.CrossFade(this.Text, this.Images, 0, 0);
		fadeInOut.CrossFade(this.Text, this.Images, 1.0f, 0.5f);
	}

	public void onBtnClick(GameObject sender)
	{
		if (sender.name.Equals("btn_Back"))
		{
			GameObject buyPopup = GameObject.FindWithTag("BuyPopup");
			if (buyPopup != null)
				Destroy(buyPopup);
			UserPrefs.Save();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			// In level mode the menu goes back by the default step. In other modes the argument 2
			// is passed to SwitchPreviousMenu.
			if (Variables.currentModeType == Variables.ModeType.LEVELMODE)
			{
				SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
			}
			else
			{
				SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu(2);
			}
			fadeInOut.CrossFade(this.Text, this.Images, 0, 0.5f);
		}

		else if (sender.name.Equals("btn_Play"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			fadeInOut.CrossFade(this.Text, this.Images, 0, 0.5f);

			// A locked selection falls back to player 0 before the next menu opens. HorseIndex
			// then becomes 3 - 0 = 3.
			if (UserPrefs.playerUnlockArray[UserPrefs.playerID] == false)
			{
				UserPrefs.playerID = 0;
				Constants.HorseIndex = 3 - UserPrefs.playerID;
			}

			if (GameObject.FindGameObjectWithTag("LevelThankyou"))
			{
				Destroy(GameObject.FindGameObjectWithTag("LevelThankyou"));
			}
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Play");
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
			UserPrefs.Save();

		}

		else if (sender.name.Equals("btn_Restore"))
		{
			// Restore runs only while isIgnoreAds is not already true.
			if (UserPrefs.isIgnoreAds != true)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
				Variables.isBtnRestoreSource = true;
				SingletonForScripts<StoreManager>.Instance.RestoreCompletedTransactions();
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelectionMenu:Restore");


			}
		}

		else if (sender.name.Equals("btn_FreeCoins"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			Variables.isFreeCoinsBtnSource = true;
			UnityAdsHelper.ShowAd("rewardedVideoZone");



		}

		else if (sender.name.Equals("btn_UnlockAll"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			// Clears the restore flag, so the purchase flow can tell this request apart from a
			// restore.
			Variables.isBtnRestoreSource = false;

			GetComponent<BuyPopUpController>().purchasePackage();
		}
	}

	void SwitchMenu()
	{
		SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
	}

}
