/*
 * Covers the menus before a level: main menu, mode selection, player selection, store, billing,
 * saved progress and the menu scenery. Each test clicks through with Session commands and then
 * checks which menu objects exist, since a menu that has been left is expected to be gone from the
 * scene. ToPlayerSelection is the shared path from the main menu through career mode to player
 * selection, and LevelStartTests uses it too.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	internal static void ToPlayerSelection()
	{
		// The 0.1-second waits let each menu switch finish before the next click.
		Session.Do("click MainMenu onPlayBtnClick", "wait 0.1", "click ModeSelection CareerModeButton", "wait 0.1");
	}

	[Fact]
	public void MainMenuShowsSavedStarsAndAnswersItsButtons()
	{
		Session.Start();
		// Stars are saved before the menu scene loads so the menu reads them; the test checks the
		// fills shown for a saved value of 2.
		PlayerPrefs.SetInt("Level1Stars", 2);
		Session.Do("scene MenuScene");
		Assert.Equal(0.649f, Session.Get<Image>("Star1").fillAmount);
		Assert.Equal(0f, Session.Get<Image>("Star2").fillAmount);
		Assert.True(Session.Get<MainMenuListener>("MainMenu").freemode_lock_image.enabled);

		// All six buttons are clicked first and checked afterwards. Locked free mode opens the
		// video prompt instead of mode selection, a missing video leaves coins at 0, the social
		// buttons open URLs and set their flags, and settings opens.
		Session.Do("click MainMenu onFreeModeBtnClick", "click MainMenu onFreeCoinsBtnClick", "click MainMenu onMoreGamesBtnClick",
			"click MainMenu onTwitterBtnClick", "click MainMenu onFacebookBtnClick", "click MainMenu onSettingsBtnClick");
		Assert.NotNull(Session.Find("VideoAdConfirmation"));
		Assert.Null(Session.Find("ModeSelection"));
		Assert.True(Session.Logged("no video shown for rewardedVideoZone"));
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.True(Session.Logged("OpenURL: https://play.google.com/store/apps/developer?id=Brilaro"));
		Assert.True(Session.Logged("OpenURL: http://www.twitter.com/Brilaro"));
		Assert.True(UserPrefs.isFbFan && UserPrefs.isTwitterAnnouncer);
		Assert.NotNull(Session.Find("Settings"));

		Session.Do("click MainMenu onPlayBtnClick", "wait 0.1");
		Assert.Null(Session.Find("MainMenu"));
		Assert.NotNull(Session.Find("ModeSelection"));
		Session.NoErrors();
	}

	[Fact]
	public void ModeSelectionShowsCoinsAndLockAndStartsCareer()
	{
		Session.Start();
		// Coins set before the menu opens show in its cash label, and free mode starts locked.
		UserPrefs.totalCoins = 120;
		Session.Do("click MainMenu onPlayBtnClick", "wait 0.1");
		var mode = Session.Get<ModeSelectionListner>("ModeSelection");
		Assert.Equal("120", mode.cashText.text);
		Assert.True(mode.lockImage.enabled);

		Session.Do("click ModeSelection onFreeModeBtnClick");
		Assert.NotNull(Session.Find("VideoAdConfirmation"));
		// After the video prompt, career can still be chosen and leads to player selection.
		Session.Do("click ModeSelection CareerModeButton", "wait 0.1");
		Assert.Equal(Variables.ModeType.CAREERMODE, Variables.currentModeType);
		Assert.NotNull(Session.Find("PlayerSelectionMenu"));
		Session.NoErrors();
	}

	[Fact]
	public void FreeModeOpensAfterSevenLevelsOrWhenEnabled()
	{
		Session.Start();
		// Seven unlocked career levels unlock free mode on the main menu. With six, the
		// freeModeEnabled flag unlocks it instead, and the button goes straight to player
		// selection without the video prompt.
		UserPrefs.unlockLevelsArrays[0] = 7;
		Session.Do("scene MenuScene");
		Assert.False(Session.Get<MainMenuListener>("MainMenu").freemode_lock_image.enabled);
		Session.Do("click MainMenu onFreeModeBtnClick", "wait 0.1");
		Assert.Equal(Variables.ModeType.FREEMODE, Variables.currentModeType);
		Assert.NotNull(Session.Find("ModeSelection"));

		Session.Start();
		UserPrefs.unlockLevelsArrays[0] = 6;
		Variables.freeModeEnabled = true;
		Session.Do("scene MenuScene", "click MainMenu onPlayBtnClick", "wait 0.1");
		Assert.False(Session.Get<ModeSelectionListner>("ModeSelection").lockImage.enabled);
		Session.Do("click ModeSelection onFreeModeBtnClick", "wait 0.1");
		Assert.NotNull(Session.Find("PlayerSelectionMenu"));
		Assert.Null(Session.Find("VideoAdConfirmation"));
	}

	[Fact]
	public void PlayerSelectionBrowsesPicksAndGuardsLockedPlayers()
	{
		Session.Start();
		ToPlayerSelection();
		// Stat bars are rows of images with enable or disable sprites; the first player fills
		// attack up to bar 4 and health to at least bar 5.
		Assert.Equal("enable", Session.Get<Image>("WolfAttackbar_4").sprite.name);
		Assert.Equal("disable", Session.Get<Image>("WolfAttackbar_5").sprite.name);
		Assert.Equal("enable", Session.Get<Image>("WolfHealthbar_5").sprite.name);
		// IncrementIndex selects player 1 and moves the camera to ViewPoint3 within three seconds.
		// Because that player is locked, its price and the buy panel show.
		Session.Do("click PlayerSelectionMenu IncrementIndex", "wait 3");
		Assert.Equal(1, UserPrefs.playerID);
		Assert.True(Vector3.Distance(Session.Find("Main Camera").transform.position, Session.Find("ViewPoint3").transform.position) < 0.01f);
		Assert.Equal("5000", Session.Get<Text>("lbl_WolfPrice").text);
		Assert.True(Session.Find("BuyPanel").activeSelf);
		Assert.False(Session.Find("UpgradePanel").activeSelf);
		Assert.Equal("PlayerName2", Session.Get<Image>("PlayerName").sprite.name);
		Assert.Equal("enable", Session.Get<Image>("WolfAttackbar_6").sprite.name);
		Assert.Equal("disable", Session.Get<Image>("WolfAttackbar_7").sprite.name);

		// Choosing player 1 and placing it on screen shows its model and description instead of
		// the first one.
		Session.Do("click PlayerSelectionMenu onBtnClick 1", "click PlayerSelectionMenu setPlayerOnScreen");
		Assert.True(Session.Find("MenuPlayer2").activeSelf);
		Assert.False(Session.Find("MenuPlayer1").activeSelf);
		Assert.Equal("Powerful And Reliable!!", Session.Get<Text>("DogDescription").text);

		// Pressing play with the locked player leaves the scene at index 0, and Back returns to
		// ModeSelection.
		Session.Do("click btn_Play BtnOnClick", "wait 2");
		Assert.Equal(0, Application.loadedLevel);
		Session.Do("click btn_Back BtnOnClick", "wait 0.1");
		Assert.NotNull(Session.Find("ModeSelection"));
		Assert.Null(Session.Find("PlayerSelectionMenu"));
		Session.NoErrors();
	}

	[Fact]
	public void StoreButtonOpensTheStoreAndBackReturnsTwoMenusOutsideCareer()
	{
		Session.Start();
		ToPlayerSelection();
		Session.Do("click btn_Store BtnOnClick", "wait 0.1");
		Assert.Null(Session.Find("PlayerSelectionMenu"));
		Assert.NotNull(Session.Find("Store"));

		Session.Start();
		Session.Do("click MainMenu onPlayBtnClick", "wait 0.1", "click ModeSelection CareerModeButton", "wait 0.1");
		// Switching to free mode after reaching player selection makes Back skip ModeSelection and
		// land on MainMenu, two menus back.
		Variables.currentModeType = Variables.ModeType.FREEMODE;
		Session.Do("click PlayerSelectionMenu onBtnClick btn_Back", "wait 0.1");
		Assert.NotNull(Session.Find("MainMenu"));
		Session.Do("click MainMenu onPlayBtnClick", "wait 0.1", "click ModeSelection CareerModeButton", "wait 0.1");
		// A second pass through career still reaches level 1.
		Session.Do("click PlayerSelectionMenu onBtnClick btn_Play", "wait 1.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void BillingAnswersUnpaidUntilTheTestMarksThePackagePaid()
	{
		Session.Start();
		ToPlayerSelection();
		// With nothing bought, Restore shows the nothing-to-restore text, and closing it makes
		// MenuManager available again.
		Session.Do("click PlayerSelectionMenu onBtnClick btn_Restore", "wait 0.1");
		var message = Session.Get<InAppMessageListener>("InAppMessage");
		Assert.True(message.nothingToRestoreText.enabled);
		Assert.False(message.somethingToRestoreText.enabled);
		Session.Do("click InAppMessage onOkBtnClick", "wait 0.1");
		Assert.Null(Session.Find("InAppMessage"));
		Assert.True(MenuManager.Avaliable);

		// Unlock All without payment leaves only the first player unlocked and ads on.
		Session.Do("click PlayerSelectionMenu onBtnClick btn_UnlockAll", "wait 0.1");
		Assert.Equal(new[] { true, false, false, false }, UserPrefs.playerUnlockArray);
		Assert.False(UserPrefs.isIgnoreAds);

		// Once MarkPaid flags the package, the same click unlocks all four players, sets the ad
		// flag and saves PlayerUnlock3 as 1.
		SingletonForScripts<StoreManager>.Instance.MarkPaid(BuyPopUpController.UnlockAllPackage);
		Session.Do("click PlayerSelectionMenu onBtnClick btn_UnlockAll", "wait 0.1");
		Assert.All(UserPrefs.playerUnlockArray, Assert.True);
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerUnlock3"));
	}

	[Fact]
	public void SavedProgressLoadsWithTheNewestUnlockedLevelAsCurrent()
	{
		Session.Start();
		UserPrefs.unlockLevelsArrays[0] = 5;
		UserPrefs.totalCoins = 300;
		UserPrefs.isMusic = false;
		// Save writes the values, they are then overwritten in memory, and Load must bring them
		// back. Load also sets currentLevel to one below the unlock count: 5 unlocked gives 4.
		UserPrefs.Save();
		UserPrefs.unlockLevelsArrays[0] = 1;
		UserPrefs.totalCoins = 0;
		UserPrefs.isMusic = true;
		UserPrefs.currentLevel = -1;
		UserPrefs.Load();
		Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal(300, UserPrefs.totalCoins);
		Assert.False(UserPrefs.isMusic);
		Assert.Equal(4, UserPrefs.currentLevel);
	}

	[Fact]
	public void MenuManagerStepsBackNoFurtherThanTheFirstMenuAndLoadsInRealTime()
	{
		Session.Start();
		ToPlayerSelection();
		// Stepping back five menus from player selection, which is two below the main menu, stops
		// at MainMenu.
		Session.Do("click MenuManager SwitchPreviousMenu 5", "wait 0.1");
		Assert.NotNull(Session.Find("MainMenu"));
		Assert.Null(Session.Find("PlayerSelectionMenu"));

		ToPlayerSelection();
		// With timeScale 0 the level still loads between 0.5 and 1.1 seconds, so the load delay
		// runs in real time.
		Time.timeScale = 0;
		Session.Do("click MenuManager SwitchNextMenu", "wait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		Session.Do("wait 0.6");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MenuSceneryDoorsSlideAndResetThunderTakesItsPoseAndCavesName()
	{
		Session.Start();
		// After the doors slide, Thunder is at y 10 at 2.9 seconds and at y 12 by 3.1, with Door1
		// at x -7. resetDoors brings Door1 back to x -9.
		Session.Do("click Doors slide true", "wait 2.9");
		Assert.Equal(10f, Session.Find("Thunder").transform.position.y, 3);
		Session.Do("wait 0.2");
		Assert.Equal(12f, Session.Find("Thunder").transform.position.y, 3);
		Assert.Equal(-7f, Session.Find("Door1").transform.position.x, 3);
		Session.Do("click Doors resetDoors", "wait 3.1");
		Assert.Equal(-9f, Session.Find("Door1").transform.position.x, 3);

		// Moving the player to (-20, 0, 10) in the level shows the unlock message for the Fox.
		Session.Do("scene FuriousLionAttack", "wait 3", "move Player(Clone) -20 0 10", "wait 0.1");
		Assert.Equal("Find \nFox\n in the \nworld to unlock", Session.Get<Text>("lbl_congratulations").text);
		Session.NoErrors();
	}
}
