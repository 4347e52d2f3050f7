/*
 * Plays world features by loading scenes through Session: the race, the quest-complete and
 * calibration menus, the screenshot key, level objects and NPCs. It then checks lower-level rules
 * such as race finish order, NPC health and the timing of the shatter scatter. Scene starts a
 * fresh session, loads the named scene and runs any further commands in the same call, so a test
 * can start over partway through. Several tests call NPC methods by name so that a single step can
 * be measured.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
	static void Scene(string name, params string[] then)
	{
		Session.Start();
		// The scene command comes first so the extra commands run in the loaded scene.
		Session.Do(new[] { "scene " + name }.Concat(then).ToArray());
	}

	// ---- the features, played through the host

	[Fact]
	public void RaceFliesThroughSkipsCountsDownOpensTheStableAndTheJoystickRunsToAFirstFinish()
	{
		// Within 0.6 seconds the camera is in its fly-through, between z -29.5 and -20, with the
		// player disabled and no preview canvas.
		Scene("RaceScene", "wait 0.6");
		float z = Session.Find("Main Camera").transform.position.z;
		Assert.InRange(z, -29.5f, -20f);
		var player = Session.Get<PlayerController>("Player");
		Assert.False(player.enabled);
		Assert.False(Session.Find("PreviewCanvas").activeSelf);

		// Skipping hides and disables the race skip button. The countdown then shows 3 at 2.6
		// seconds and each later value one second apart.
		Session.Do("click Manager LevelsPreview.SkipButton");
		Assert.False(Session.Get<Image>("btn_SkipRace").enabled);
		Assert.False(Session.Get<Button>("btn_SkipRace").interactable);
		var countDown = Session.Get<Text>("CountDownText");
		foreach (var shown in new[] { "3", "2", "1", "Go" })
		{
			Session.Do(shown == "3" ? "wait 2.6" : "wait 1");
			Assert.Equal(shown, countDown.text);
		}
		// At Go the player is enabled, the AI dot shows and the first stable door opens, reaching
		// 90 degrees a second later.
		Assert.True(player.enabled);
		Assert.True(Session.Get<Image>("AIDot1").enabled);
		Assert.True(Session.Get<StableDoors>("StableDoor1").openDoor);
		Session.Do("wait 1");
		Assert.Equal(90f, Session.Find("StableDoor1").transform.eulerAngles.y, 0);

		// Thirteen seconds of straight-up joystick win the race near z 78 to 80, after which the
		// player is held in place.
		Session.Do("touch 50 300", "wait 0.1", "touch 50 400", "wait 13");
		Assert.NotNull(Session.Find("LevelComplete"));
		Assert.Null(Session.Find("LevelFail"));
		Assert.False(Session.Get<Image>("AIDot1").enabled);
		Vector3 finish = player.transform.position;
		Assert.InRange(finish.z, 78f, 80f);
		Session.Do("wait 1");
		Assert.Equal(finish, player.transform.position);

		// A skip before the fly-through starts keeps it from starting; a player facing a little
		// left of forward opens the stable doors too.
		Scene("RaceScene");
		// Yaw 340 is 20 degrees left of forward.
		Session.Find("Player(Clone)").transform.rotation = Quaternion.Euler(0, 340, 0);
		Session.Do("click Manager LevelsPreview.SkipButton", "wait 0.9");
		// Skipped before it started, the camera stays at (0, 12, -30) instead of flying.
		Assert.Equal(new Vector3(0, 12, -30), Session.Find("Main Camera").transform.position);
		Session.Do("wait 5.7");
		Assert.Equal(90f, Session.Find("StableDoor1").transform.eulerAngles.y, 0);
		Session.NoErrors();
	}

	[Fact]
	public void QuestCompletePunchesTheShareLogoAndItsButtonsShareAndClose()
	{
		// The share logo scales above 1.2 at first and settles to 1 by 2.1 seconds after spawning,
		// while btn_Everyplay stays transparent.
		Scene("FuriousLionAttack", "wait 1", "spawn uGUIMenus/QuestComplete", "wait 0.3");
		var share = Session.Find("img_Share").transform;
		Assert.True(share.localScale.x > 1.2f);
		Session.Do("wait 1.8");
		Assert.Equal(1f, share.localScale.x, 4);
		Assert.Equal(0f, Session.Get<CanvasGroup>("btn_Everyplay").alpha);

		// The flag is cleared first so the click can be seen to set it.
		UserPrefs.isTwitterAnnouncer = false;
		Session.Do("click btn_Twitter OnBtnClick");
		Assert.True(Session.Logged("OpenURL: http://www.twitter.com/ExampleStudio"));
		Assert.True(UserPrefs.isTwitterAnnouncer);
		Session.Do("click btn_Facebook OnBtnClick");
		Assert.True(Session.Logged("OpenURL: http://www.facebook.com/ExampleStudio"));
		Assert.True(UserPrefs.isFbFan);
		Session.Do("click btn_Resume OnBtnClick", "wait 0.1");
		Assert.Null(Session.Find("QuestComplete"));
		Session.NoErrors();
	}

	[Fact]
	public void CalibrationRecordsTheFirstTiltCountsThreeTwoOneAndCloses()
	{
		// The first tilt, 0.4, is kept as the reference, and the second at -0.3 is not. The label
		// then counts 3, 2 and 1 a second apart, and the menu closes a second after 1.
		Scene("FuriousLionAttack", "wait 1", "tilt 0.4", "click CalibrationMenu onCalibrationBarClick",
			"tilt -0.3", "click CalibrationMenu onCalibrationBarClick");
		Assert.Equal(0.4f, Session.Get<PlayerController>("Player").accelerometerRefrenceVal);
		var text = Session.Get<Text>("lbl_Calibration");
		Assert.Equal("3", text.text);
		Session.Do("wait 1");
		Assert.Equal("2", text.text);
		Session.Do("wait 1");
		Assert.Equal("1", text.text);
		Assert.NotNull(Session.Find("CalibrationMenu"));
		Session.Do("wait 1");
		Assert.Null(Session.Find("CalibrationMenu"));
		Session.NoErrors();
	}

	[Fact]
	public void KeyKWritesAScreenSizedPng()
	{
		Scene("FuriousLionAttack", "wait 0.1");
		string file = Application.dataPath + "/Desktop/testscreen-0.png";
		// The file is deleted first so that reading it can only succeed if the k key wrote it
		// again.
		File.Delete(file);
		Session.Do("key k", "wait 0.1");
		byte[] png = File.ReadAllBytes(file);
		// The first eight bytes are the PNG signature and bytes 12 to 15 the IHDR chunk type. The
		// eight bytes after that are the image width and height as big-endian four-byte integers.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		Assert.Equal("IHDR", Encoding.ASCII.GetString(png, 12, 4));
		Assert.Equal(new byte[] { 0, 0, 5, 0, 0, 0, 2, 208 }, png.Skip(16).Take(8));
		Session.NoErrors();
	}

	[Fact]
	public void WorldObjectsStartCleanlyTheSnowFollowsAndTheLevelSevenCowWalksAfterTheWin()
	{
		// In level 7 the cow's mover starts disabled.
		GameplayTests.StartLevel(7);
		var cow = Session.Find("Cow");
		Assert.False(cow.GetComponent<TranslateObject>().enabled);
		Session.Do("move Player(Clone) 5 0 12", "wait 0.1");
		// With the player at (5, 0, 12), Snow sits 10 above and 7 ahead at (5, 10, 19).
		Assert.Equal(new Vector3(5, 10, 19), Session.Find("Snow").transform.position);

		float z = cow.transform.position.z;
		// Biting every Soldier-tagged hunter completes the level. A second later the cow walks, is
		// no longer kinematic and has moved 0.9 to 1.2 forward.
		foreach (var hunter in GameplayTests.Tagged("Soldier"))
			GameplayTests.Bite(hunter);
		Assert.True(Variables.isLevelComplete);
		Session.Do("wait 1");
		Assert.True(cow.GetComponent<TranslateObject>().enabled);
		Assert.False(cow.GetComponent<Rigidbody>().isKinematic);
		Assert.True(cow.GetComponent<Animator>().GetBool("Walk"));
		Assert.InRange(cow.transform.position.z - z, 0.9f, 1.2f);

		// Pausing sets time to 0 and Resume sets it back to 1.
		Session.Do("click Hud OnPauseClick");
		Assert.Equal(0f, Time.timeScale);
		Session.Do("click Manager Resume.resumeGame");
		Assert.Equal(1f, Time.timeScale);
		Session.NoErrors();
	}

	[Fact]
	public void NpcsMoveAndTurnAndTheQuestNpcAlternatesWalkingAndIdling()
	{
		// With setParameters 1 2 3 10, one navigate step moves the ally to z 30.02, turns it to 10
		// degrees and sets IsLocomotion.
		Scene("FuriousLionAttack", "wait 0.1", "click NPCAlly initializeComponents", "click NPCAlly getPlayer",
			"click NPCAlly setParameters 1 2 3 10", "click NPCAlly useAnimator true", "click NPCAlly navigate");
		var ally = Session.Find("NPCAlly").transform;
		Assert.Equal(30.02f, ally.position.z, 4);
		Assert.Equal(10f, ally.eulerAngles.y, 2);
		Assert.True(Session.Get<Animator>("NPCAlly").GetBool("IsLocomotion"));
		Session.Do("click NPCAlly followPlayer");
		Assert.InRange(ally.eulerAngles.y, 33f, 37f); // a fifth of the way to the player's bearing, 135
		var before = ally.position;
		Session.Do("click NPCAlly goAway");
		// One goAway call moves it 0.06.
		Assert.Equal(0.06f, Vector3.Distance(before, ally.position), 4);

		// An ally without an Animator moves as well.
		var plain = new GameObject("PlainAlly");
		plain.AddComponent<Rigidbody>().isKinematic = true;
		plain.AddComponent<NPCAlly>();
		Session.Do("click PlainAlly initializeComponents", "click PlainAlly getPlayer", "click PlainAlly setParameters 1 2 3 10",
			"click PlainAlly followPlayer", "click PlainAlly goAway");
		Assert.NotEqual(Vector3.zero, plain.transform.position);

		// One navigate call walks the quest NPC 0.04. Called again after about a second it idles
		// in place, and after another second it walks again, to 40.08.
		Session.Do("click NPCQuest initializeComponents", "click NPCQuest setParameters 2 1", "click NPCQuest navigate");
		var quest = Session.Find("NPCQuest").transform;
		var anim = Session.Get<Animator>("NPCQuest");
		Assert.Equal(40.04f, quest.position.z, 4);
		Session.Do("wait 1.02", "click NPCQuest navigate");
		Assert.Equal(40.04f, quest.position.z, 4);
		Assert.True(anim.GetBool("IsIdle"));
		Session.Do("wait 1", "click NPCQuest navigate");
		Assert.Equal(40.08f, quest.position.z, 3);
		Assert.True(anim.GetBool("IsLocomotion"));
		Session.NoErrors();
	}

	// ---- the rules under them

	[Fact]
	public void AnAiHorseAcrossTheLineFirstMakesThePlayersFinishAFail()
	{
		// The AI horse crosses first, so the player's later crossing ends in LevelFail.
		Scene("RaceScene", "wait 0.1", "move AIHorse1 0 0 80", "wait 0.1", "move Player(Clone) 0 0 80", "wait 0.1");
		Assert.NotNull(Session.Find("LevelFail"));
		Assert.Null(Session.Find("LevelComplete"));
	}

	[Fact]
	public void NpcHealthDiesOnlyWhenAHitBringsItToZero()
	{
		Session.Start();
		// Setting health to 0 directly does not mark death. Reducing 10 by 9 and then by 1 does,
		// once the hit reaches zero.
		var health = new NPCHealth(10);
		health.setCurrentHealth(0);
		Assert.False(health.getDeathStatus());
		health.setCurrentHealth(10);
		health.reduceHealth(9);
		Assert.False(health.getDeathStatus());
		health.reduceHealth(1);
		Assert.True(health.getDeathStatus());
	}

	[Fact]
	public void ScatterPushesForATenthOfASecondAndRemovesThePieceFiveSecondsLater()
	{
		// startScatter sets a nonzero force with y between 0 and 0.5, kept at 0.08 seconds and
		// zero by 0.12. The piece still exists at 5.02 seconds and is gone by 5.22.
		Scene("FuriousLionAttack", "wait 0.1", "click ShatterPiece startScatter");
		var cf = Session.Get<ConstantForce>("ShatterPiece");
		var force = cf.force;
		Assert.NotEqual(Vector3.zero, force);
		Assert.InRange(force.y, 0f, 0.5f);
		Session.Do("wait 0.08");
		Assert.Equal(force, cf.force);
		Session.Do("wait 0.04");
		Assert.Equal(Vector3.zero, cf.force);
		Session.Do("wait 4.9");
		Assert.NotNull(Session.Find("ShatterPiece"));
		Session.Do("wait 0.2");
		Assert.Null(Session.Find("ShatterPiece"));
	}
}
