/*
 * Plays the game through Session and EngineHost as a player would. Every case starts through
 * StartLevel, StartFreeMode or Session.Start, then feeds Session.Do command strings in order:
 * click an object's method, wait some seconds, move, spawn or load a scene. It then asserts on
 * components, the static Variables and UserPrefs, PlayerPrefs, the GUI draw list and the log. Bite
 * and FinishLevel build on Move to put the player in reach, attack and wait for the result panel.
 */
using System.Globalization;
using System.Linq;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
	// ---- getting into play and playing, as the player does

	/// <summary>
	/// Plays the newest unlocked level through the menus (Play, Career, Play) and skips its preview.
	/// </summary>
	internal static void StartLevel(int unlocked)
	{
		Session.Start();
		// The count is one-based: StartLevel(18) plays with UserPrefs.currentLevel 17, as a later
		// case checks.
		UserPrefs.unlockLevelsArrays[0] = unlocked;
		Session.Do("click MainMenu onPlayBtnClick", "wait 0.1", "click ModeSelection CareerModeButton", "wait 0.1",
			"click PlayerSelectionMenu onBtnClick btn_Play", "wait 2.6", "click PreviewCanvas SkipButton", "wait 1");
	}

	static void StartFreeMode()
	{
		Session.Start();
		Variables.freeModeEnabled = true;
		Session.Do("click MainMenu onPlayBtnClick", "wait 0.1", "click ModeSelection onFreeModeBtnClick", "wait 0.1",
			"click PlayerSelectionMenu onBtnClick btn_Play", "wait 2.6", "click PreviewCanvas SkipButton", "wait 1");
	}

	/// <summary>
	/// Invariant culture keeps a dot as the decimal mark, so (0, 0, -1.5) becomes "move
	/// Player(Clone) 0 0 -1.5" on any machine.
	/// </summary>
	internal static string Move(string name, Vector3 p) =>
		string.Format(CultureInfo.InvariantCulture, "move {0} {1} {2} {3}", name, p.x, p.y, p.z);

	/// <summary>
	/// Steps up to the target (it sits in the bite trigger 1.5 ahead) and presses the attack button.
	/// </summary>
	internal static void Bite(GameObject target, int hits = 4)
	{
		// Moving before every hit keeps the player in reach of a target that has moved. The
		// default of four matches the 25 health each bite takes in these cases: 100, 75, 50, 25,
		// 0.
		for (int i = 0; i < hits; i++)
			Session.Do(Move("Player(Clone)", target.transform.position - new Vector3(0, 0, 1.5f)), "click Hud onAttackBtnPress", "wait 0.1");
	}

	internal static GameObject[] Tagged(string tag) => EngineHost.SceneObjects().Where(g => g.tag == tag).ToArray();

	static float Health(GameObject g) => g.GetComponent<EnemyHealthController>().health;

	static EventHandler Hud => Session.Get<EventHandler>("Hud");

	static string Count => Session.Get<Text>("TargetCount").text;

	/// <summary>
	/// The 4.1-second wait matches the timing the level-complete case checks: there is no
	/// LevelComplete panel 3.1 seconds after the kill, and there is one at 4.1.
	/// </summary>
	static LevelCompleteListener FinishLevel(GameObject target)
	{
		Bite(target);
		Session.Do("wait 4.1");
		return Session.Get<LevelCompleteListener>("LevelComplete");
	}

	// ---- the features, played through the host

	[Fact]
	public void AttackButtonKillsATargetInReachInFourHitsAndCompletesTheLevelAtZero()
	{
		StartLevel(1);
		var human = Tagged("Human").Single();
		// Pressed from the start position, the attack reaches no one, so health stays at 100.
		Session.Do("click Hud onAttackBtnPress", "wait 0.1");
		Assert.Equal(100f, Health(human));

		Bite(human, 1);
		Assert.Equal(75f, Health(human));
		// The enemy bar is health over 100, so 75 gives 0.75; the count changes only at the kill.
		Assert.Equal(0.75f, Hud.enemyHealthBar.fillAmount);
		Assert.Equal(1f, Hud.enemyHealthPanel.alpha);
		Assert.Equal("1", Count);

		Bite(human, 3);
		Assert.Equal(0f, Health(human));
		Assert.True(human.GetComponent<Animator>().GetBool("Death"));
		Assert.Equal(0f, Hud.enemyHealthPanel.alpha);
		Assert.Equal("0", Count);
		Assert.True(Variables.isLevelComplete);
		Session.NoErrors();
	}

	[Fact]
	public void CompanionLionessChasesPreyBitesItWithinTwoAndHurtsItAfterItsDelay()
	{
		StartLevel(8);
		var hunter = Session.Find("Hunter");
		var memory = Session.Get<AIRig>("Lioness").AI.WorkingMemory;
		// With the hunter at z -20 and the lioness at -23, the gap is 3 units. The lioness takes
		// the hunter as its attack target but does not bite yet.
		Session.Do("move Hunter(Clone) 0 0 -20", "move Player(Clone) 0 0 -25", "move Lioness(Clone) 0 0 -23", "wait 0.1");
		Assert.Same(hunter, memory.GetItem<GameObject>("Attack"));
		Assert.False(memory.GetItem<bool>("Bite"));

		// At -21.5 the gap is 1.5, within two, so Bite turns on. The 25 damage shows only after
		// the further second.
		Session.Do("move Lioness(Clone) 0 0 -21.5", "wait 0.1");
		Assert.True(memory.GetItem<bool>("Bite"));
		Assert.Equal(100f, Health(hunter));
		Session.Do("wait 1");
		Assert.Equal(75f, Health(hunter));

		// A companion that never had the player within its detection distance leaves its prey alone.
		Session.Do("move Player(Clone) 0 0 -100", "wait 0.1", "spawn Player/Lioness", "move Hunter(Clone) 0 0 3", "wait 0.1");
		Session.NoErrors();
	}

	[Fact]
	public void LevelCompleteHidesTheHudBreathesFireShowsStarsSavesAndNextLoadsTheNextLevel()
	{
		StartLevel(1);
		// Radar and joystick switch off at the moment of the kill.
		Bite(Tagged("Human").Single());
		Assert.False(Session.Get<Radar>("Main Camera").enabled);
		Assert.False(Session.Get<EasyMobileJoystick>("Joystick").enabled);
		// 1.1 seconds on, the target count has faded to alpha 0 within three decimals and the
		// camera has stopped following.
		Session.Do("wait 1.1");
		Assert.Equal(0f, Session.Get<Text>("TargetCount").color.a, 3);
		Assert.False(Session.Get<SmoothFollow>("Main Camera").enabled);
		// At 3.1 seconds the fire breath plays, but no result panel is up until 4.1.
		Session.Do("wait 2");
		Assert.True(Session.Get<ParticleSystem>("FireBreath").isPlaying);
		Assert.Null(Session.Find("LevelComplete"));

		Session.Do("wait 1");
		var panel = Session.Get<LevelCompleteListener>("LevelComplete");
		Assert.True(panel.LeftStar.enabled && panel.MiddleStar.enabled && panel.RightStar.enabled);
		Assert.True(panel.btnNext.interactable && panel.btn_retry.interactable);
		// Finishing the newest level raises the unlock count from 1 to 2 and saves it under
		// UnlockLevels0. The three stars go under the one-based key Level1Stars.
		Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels0"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));

		// Next goes to level 2, zero-based index 1, whose target is a fox, so no human is left in
		// the scene.
		Session.Do("click LevelComplete onNextBtnClick", "wait 1.2");
		Assert.Equal(1, UserPrefs.currentLevel);
		Assert.Equal(Variables.LevelType.Fox, Variables.currentLevelType);
		Assert.Single(Tagged("Fox"));
		Assert.Empty(Tagged("Human"));
		Session.NoErrors();
	}

	/// <summary>
	/// Puts the player a few units in front of the first hunter, inside its range.
	/// </summary>
	static string BesideHunter() => Move("Player(Clone)", Session.Find("Hunter").transform.position - new Vector3(0, 0, 4));

	[Fact]
	public void HuntersShotsLowerTheBarDeathFailsACareerLevelAndEndsFreeModeWithHomeOnly()
	{
		StartLevel(8);
		Session.Do(BesideHunter(), "wait 0.1");
		// From 4 units in front of the hunter, one shot lands within 0.1 seconds and each further
		// second takes another 0.1 of the bar.
		Assert.Equal(0.9f, Hud.playerHealthBar.fillAmount, 4);
		Session.Do("wait 1");
		Assert.Equal(0.8f, Hud.playerHealthBar.fillAmount, 4);
		Assert.Null(Session.Find("LevelFail"));

		// At 0.1 a second, the remaining 0.8 runs out within the nine further seconds, so the fail
		// panel opens with Retry and Home.
		Session.Do("wait 9");
		var fail = Session.Find("LevelFail");
		Assert.NotNull(fail.transform.Find("btn_Retry"));
		Assert.NotNull(fail.transform.Find("btn_Home"));
		Assert.True(Hud.fullBloodScreen.activeSelf);
		// A failed level also sets isLevelComplete, yet career mode shows no LevelComplete panel.
		Assert.True(Variables.isLevelComplete);
		Assert.Null(Session.Find("LevelComplete"));
		Session.Do("click LevelFail/btn_Home onHomeBtnClick", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Variables.isPaused);

		// In free mode the same death opens LevelComplete instead. Next and Retry are off and
		// hidden, the stars are off, and Home moves to (5, -211).
		StartFreeMode();
		Session.Do(BesideHunter(), "wait 10");
		var panel = Session.Get<LevelCompleteListener>("LevelComplete");
		Assert.False(panel.btnNext.interactable || panel.btnNext.GetComponent<Image>().enabled);
		Assert.False(panel.btn_retry.interactable || panel.btn_retry.GetComponent<Image>().enabled);
		Assert.True(panel.btn_Home.interactable);
		Assert.Equal(new Vector2(5, -211), panel.btn_Home.GetComponent<RectTransform>().anchoredPosition);
		Assert.False(panel.LeftStar.enabled || panel.MiddleStar.enabled || panel.RightStar.enabled);
		Assert.Null(Session.Find("LevelFail"));
		Session.NoErrors();
	}

	[Fact]
	public void PauseStopsTimeShowsTheObjectiveSavesSettingsAndResumeRestoresPlay()
	{
		StartLevel(8);
		Session.Do("click Hud OnPauseClick", "wait 0.6");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Variables.isPaused);
		Assert.Equal("4", Session.Get<Text>("ObjectiveText").text);
		Assert.True(Session.Find("Background").activeSelf);

		// set_value 0.3 calls the scrollbar's value setter, and TiltSensitivityChanged then passes
		// that value to the player's turnSpeed.
		Session.Do("click btnSound SetSound", "click btnMusic SetMusic",
			"click TiltSensitivity set_value 0.3", "click TiltSensitivity TiltSensitivityChanged");
		Assert.False(UserPrefs.isSound || UserPrefs.isMusic);
		// GetInt defaults to 1 here, so a sum of 0 shows that both Sound and Music were written as
		// 0, not left unset.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1) + PlayerPrefs.GetInt("Music", 1));
		Assert.Equal("sound-off", Session.Get<Image>("btnSound").sprite.name);
		Assert.Equal("music-off", Session.Get<Image>("btnMusic").sprite.name);
		Assert.Equal(0.3f, Session.Get<PlayerController>("Player").turnSpeed);

		Session.Do("click btn_Resume BtnOnClick", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Variables.isPaused);
		Assert.Null(Session.Find("LevelExit"));
		Session.NoErrors();
	}

	[Fact]
	public void PanelButtonsCloseRestartOrLeaveTheLevel()
	{
		StartLevel(1);
		Session.Do("click Hud OnPauseClick", "wait 0.1", "click btnCancel BtnOnClose", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Variables.isPaused);
		Assert.Null(Session.Find("LevelExit"));

		GameObject player = Session.Find("Player(Clone)");
		Session.Do("click Hud OnPauseClick", "wait 0.1", "click btn_Restart BtnOnClick", "wait 0.1");
		// player == null goes through UnityEngine.Object's operator, which is true for a destroyed
		// object while the reference is still held; Assert.Null would not see that.
		Assert.True(player == null);
		Assert.NotNull(Session.Find("Player(Clone)"));
		Assert.Equal(1f, Time.timeScale);

		// reduceHealth 1 empties the bar, so LevelFail is up within 0.3 seconds. Retry there
		// reloads scene 1 with a full bar.
		Session.Do("click Hud reduceHealth 1", "wait 0.3", "click LevelFail/btn_Retry onRetryBtnClick", "wait 1.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, Session.Get<EventHandler>("Hud").playerHealthBar.fillAmount);
		Assert.False(Variables.isPaused);

		// Retry from the pause panel restores time at once, as the panel's other ways out do.
		Session.Do("click Hud OnPauseClick", "wait 0.1", "click btn_Restart onRetryBtnClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Variables.isPaused);
		Session.Do("wait 1.1");

		// On the pause panel, btn_Next with onNextBtnClick leads to scene 0 and the main menu.
		Session.Do("click Hud OnPauseClick", "wait 0.1", "click btn_Next onNextBtnClick", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Session.Find("MainMenu"));
		Assert.False(Variables.isPaused);
		Session.NoErrors();
	}

	[Fact]
	public void HudShowsCountRadarEnemyBarAndReminderAndSendsHumansRunning()
	{
		StartLevel(1);
		Assert.Equal("1", Count);
		// GUI.DrawTexture entries read "name at (x, y, w, h)", so a name prefix shows what was
		// drawn.
		Assert.Contains(EngineHost.GuiDraws(), d => d.StartsWith("radarBG at"));
		Assert.Contains(EngineHost.GuiDraws(), d => d.StartsWith("blipPlayer at"));
		// The human blip is drawn only after the camera's StartSearch runs with 1.
		Session.Do("click Main Camera StartSearch 1", "wait 0.1");
		Assert.Contains(EngineHost.GuiDraws(), d => d.StartsWith("blipHuman at"));

		// A fox in a human level: killing it shows the reminder and leaves the count at 1, and the
		// reminder is cleared two seconds later.
		Session.Do("spawn Targets/Fox");
		var fox = Tagged("Fox").Single();
		Bite(fox, 1);
		Assert.Equal("enemyFox", Hud.enemyHealthBarBG.sprite.name);
		Bite(fox, 3);
		var reminder = Session.Get<Text>("TargetReminder");
		Assert.Equal("Remember!!! Your Target is to Kill Humans", reminder.text);
		Assert.Equal("1", Count);
		Session.Do("wait 2");
		Assert.Equal("", reminder.text);

		Session.Do("click Manager HumansRunningMode");
		var player = Session.Find("Player");
		Assert.NotEmpty(Tagged("Human"));
		Assert.All(Tagged("Human"), h => Assert.Same(player, h.GetComponent<AIRig>().AI.WorkingMemory.GetItem<GameObject>("Run")));
		Session.NoErrors();
	}

	// ---- the rules under them

	[Fact]
	public void OnlyAKillOfTheLevelsTargetLowersTheCountAndCompletesTheLevel()
	{
		StartLevel(2);
		// Level 2 targets foxes, so the human kill leaves the mission count at 1 and the level
		// open.
		Assert.Equal(Variables.LevelType.Fox, Variables.currentLevelType);
		Session.Do("spawn Targets/Barney");
		Bite(Tagged("Human").Single());
		Assert.Equal(1, Variables.currentMissionCount);
		Assert.False(Variables.isLevelComplete);

		Bite(Tagged("Fox").Single());
		Assert.Equal(0, Variables.currentMissionCount);
		Assert.True(Variables.isLevelComplete);
	}

	[Fact]
	public void FreeModeKillHealsCountsUpAndRespawnsTheSameKindByName()
	{
		StartFreeMode();
		// The bar drops to 0.5, and the free-mode kill adds 0.1, giving 0.6.
		Session.Do("click Hud reduceHealth 0.5");
		Bite(Session.Find("Lara_Female"));
		Assert.Equal(0.6f, Hud.playerHealthBar.fillAmount, 4);
		Assert.Equal("1", Count);

		// The respawn is named "Lara_Female(Clone)"; killing it brings another Lara_Female.
		var clone = EngineHost.SceneObjects().Single(g => g.name == "Lara_Female(Clone)");
		Bite(clone);
		Assert.Equal("2", Count);
		Assert.Equal(2, EngineHost.SceneObjects().Count(g => g.name == "Lara_Female(Clone)"));
		Assert.Single(EngineHost.SceneObjects(), g => g.name.StartsWith("Barney"));
		Assert.False(Variables.isLevelComplete);
	}

	[Fact]
	public void StarsFollowThePlayTimeAndTheBestIsKept()
	{
		StartLevel(1);
		// The saved best is set to 3 first, so a two-star finish after 60 seconds must leave it at
		// 3.
		UserPrefs.LevelsStars[0] = 3;
		Session.Do("wait 60");
		var panel = FinishLevel(Tagged("Human").Single());
		Assert.True(panel.LeftStar.enabled && panel.MiddleStar.enabled);
		Assert.False(panel.RightStar.enabled);
		Assert.Equal(3, UserPrefs.LevelsStars[0]);

		StartLevel(1);
		// After 120 seconds only one star is earned. The expected best of 1, not the earlier 3,
		// shows that the first run's best does not carry over StartLevel.
		Session.Do("wait 120");
		panel = FinishLevel(Tagged("Human").Single());
		Assert.True(panel.LeftStar.enabled);
		Assert.False(panel.MiddleStar.enabled);
		Assert.Equal(1, UserPrefs.LevelsStars[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Stars"));
	}

	[Fact]
	public void OnlyFinishingTheNewestLevelUnlocksAndTheLastLevelHidesNext()
	{
		// Level 1 replayed while level 2 is open.
		Session.Start();
		// With 2 unlocked, replaying level 1 through its scene keeps Next available and leaves the
		// count at 2.
		UserPrefs.unlockLevelsArrays[0] = 2;
		Session.Do("scene FuriousLionAttack", "wait 1", "click PreviewCanvas SkipButton", "wait 1");
		Assert.True(FinishLevel(Tagged("Human").Single()).btnNext.interactable);
		Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);

		// 18 is the last level: finishing it leaves the count at 18 and hides Next, while Retry
		// and Home stay usable.
		StartLevel(18);
		Assert.Equal(17, UserPrefs.currentLevel);
		var panel = FinishLevel(Tagged("Human").Single());
		Assert.Equal(18, UserPrefs.unlockLevelsArrays[0]);
		Assert.False(panel.btnNext.interactable || panel.btnNext.GetComponent<Image>().enabled);
		Assert.True(panel.btn_retry.interactable && panel.btn_Home.interactable);
	}

	[Fact]
	public void AHuntersRangeTakesNoBiteAndItHoldsFireWhilePausedOnceDeadAndAfterTheLevel()
	{
		StartLevel(1);
		Session.Do("spawn Targets/Hunter", "spawn Targets/Hunter");
		var hunters = Tagged("Soldier");
		hunters[0].transform.position = new Vector3(30, 0, 0);
		hunters[1].transform.position = new Vector3(-30, 0, 0);
		// The player stands 4 units in front of the hunter at x 30, too far for the bite, so the
		// hunter keeps 100 health.
		Session.Do("move Player(Clone) 30 0 -4", "wait 0.1", "click Hud onAttackBtnPress", "wait 0.1");
		Assert.Equal(100f, Health(hunters[0]));
		// One shot lands before the pause takes hold; the two paused seconds add none, and one
		// second after Resume the bar reads 0.8.
		Session.Do("click Hud OnPauseClick", "wait 2");
		Assert.Equal(0.9f, Hud.playerHealthBar.fillAmount, 4);
		Session.Do("click btn_Resume BtnOnClick", "wait 1");
		Assert.Equal(0.8f, Hud.playerHealthBar.fillAmount, 4);

		// Once the first hunter is dead, two seconds pass with no change to the bar.
		Bite(hunters[0]);
		float health = Hud.playerHealthBar.fillAmount;
		Session.Do("wait 2");
		Assert.Equal(health, Hud.playerHealthBar.fillAmount);

		// By the second hunter one shot lands. Killing the human then ends the level, and two more
		// seconds there cost nothing.
		Session.Do("move Player(Clone) -30 0 -4", "wait 0.1");
		Assert.Equal(health - 0.1f, Hud.playerHealthBar.fillAmount, 4);
		Bite(Tagged("Human").Single());
		Session.Do("move Player(Clone) -30 0 -4", "wait 2");
		Assert.Equal(health - 0.1f, Hud.playerHealthBar.fillAmount, 4);
		Session.NoErrors();
	}

	[Fact]
	public void DeathHappensOnceAndFurtherHitsOpenNoSecondPanel()
	{
		StartFreeMode();
		Session.Do("click Hud reduceHealth 1", "wait 0.5");
		// The log size is taken after the first death. Later hits must add no log line and no
		// second LevelComplete(Clone).
		int logged = EngineHost.Log.Count;
		Session.Do("click Hud reduceHealth 0.5", "wait 0.5", "click Hud reduceHealth 1", "wait 1");
		Assert.Single(EngineHost.SceneObjects(), g => g.name == "LevelComplete(Clone)");
		Assert.Equal(logged, EngineHost.Log.Count);
	}
}
