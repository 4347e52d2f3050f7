/*
 * Drives the game with Session command strings from the main menu into a level, then checks what
 * each level sets up on entry: its type, target count, spawn points, preview and tutorials. Later
 * tests cover player input, animation-driven settings, camera presets and the slowed camera at
 * level end. Most tests call Session.Start and then Play, so each case begins from a fresh
 * session. A few set UserPrefs or Variables between Start and Play so that the level reads them
 * when it loads. Several tests end with Session.NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelStartTests
{
	/// <summary>
	/// Career or free mode from the main menu to the level's first frames, past the preview.
	/// </summary>
	static void Play(bool freeMode = false, bool skipPreview = true)
	{
		// The first click picks the mode on the main menu and the second confirms it on
		// ModeSelection, so free mode clicks its button on both menus. The final 1.1-second wait
		// comes before the caller checks the loaded level.
		Session.Do(freeMode ? "click MainMenu onFreeModeBtnClick" : "click MainMenu onPlayBtnClick", "wait 0.1",
			freeMode ? "click ModeSelection onFreeModeBtnClick" : "click ModeSelection CareerModeButton", "wait 0.1",
			"click PlayerSelectionMenu onBtnClick btn_Play", "wait 1.1");
		// With skipPreview false the caller stays inside the level preview. With true it waits 1.5
		// seconds, presses Skip, then waits one second more before play checks begin.
		if (skipPreview)
			Session.Do("wait 1.5", "click PreviewCanvas SkipButton", "wait 1");
	}

	/// <summary>
	/// Looked up on every access rather than cached, so it still finds the player after a later
	/// Session.Start in the same test.
	/// </summary>
	static GameObject Player => Session.Find("Player(Clone)");

	[Fact]
	public void CareerLevelOneStartsWithItsTargetPreviewAndTutorials()
	{
		Session.Start();
		Play(skipPreview: false);
		// Career level one is build index 1. It is a Humans level with one target, the player at
		// the origin in PlayerMaterial1, and no lioness.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(Variables.LevelType.Humans, Variables.currentLevelType);
		Assert.Equal("1", Session.Get<Text>("TargetCount").text);
		Assert.Equal(Vector3.zero, Player.transform.position);
		Assert.Equal("PlayerMaterial1", Player.GetComponentInChildren<SkinnedMeshRenderer>().material.name);
		Assert.Null(Session.Find("Lioness"));
		// Single throws unless exactly one Human-tagged object exists, so this also checks the
		// one-target count.
		GameObject human = EngineHost.SceneObjects().Single(g => g.CompareTag("Human"));
		Vector3 start = human.transform.position;
		Assert.False(string.IsNullOrEmpty(Session.Get<Text>("lbl_Tip").text));
		Assert.Equal(1f, Session.Get<Text>("lbl_Tip").color.a);

		// After three seconds of preview the human has moved and the description for index 0
		// shows. The camera is still more than 5 units from the origin and the joystick is still
		// off.
		Session.Do("wait 3");
		Assert.NotEqual(start, human.transform.position);
		Assert.Equal(Constants.LEVEL_DESCRIPTION[0], Session.Get<Text>("DescriptionText").text);
		Assert.True(Vector3.Distance(Session.Find("Main Camera").transform.position, Vector3.zero) > 5f);
		Assert.False(Session.Get<EasyMobileJoystick>("Joystick").enableJoyStick);

		// Skipping hands control back: the joystick is on, its tutorial popup shows and the follow
		// camera is enabled.
		Session.Do("click PreviewCanvas SkipButton", "wait 1");
		Assert.True(Session.Get<EasyMobileJoystick>("Joystick").enableJoyStick);
		Assert.True(Session.Find("JoystickPopup").activeSelf);
		Assert.True(Session.Get<SmoothFollow>("Main Camera").enabled);
		Assert.Null(Session.Find("LoadingImage"));
		Assert.Equal(0f, Session.Get<Image>("PlayerBlood").color.a);
		// Moving the player to z 11 is expected to bring up the attack tutorial.
		Session.Do("move Player(Clone) 0 0 11", "wait 0.1");
		Assert.True(Session.Find("AttackPopup").activeSelf);

		// A skip in the level's first second keeps the preview from starting after it.
		Session.Start();
		Play(skipPreview: false);
		// Here the skip lands before the 1.5 seconds that Play otherwise waits, and the follow
		// camera must still be on two seconds later.
		Session.Do("click PreviewCanvas SkipButton", "wait 2");
		Assert.True(Session.Get<SmoothFollow>("Main Camera").enabled);
		Session.NoErrors();
	}

	[Fact]
	public void EachLevelGetsItsTypeAndTargetCountOnFirstEntry()
	{
		// Both arrays are indexed by level 0 to 17. One gives the expected LevelType name and the
		// other the tag its targets carry, so Shooter levels count Soldier-tagged objects.
		var types = new[] { "Humans", "Fox", "Humans", "Stag", "Humans", "Bear", "Shooter", "Shooter", "Wolf", "Rabbit", "Humans", "Shooter", "Wolf", "Stag", "Fox", "Humans", "Bear", "Humans" };
		var tags = new[] { "Human", "Fox", "Human", "Stag", "Human", "Bear", "Soldier", "Soldier", "Wolf", "Rabbit", "Human", "Soldier", "Wolf", "Stag", "Fox", "Human", "Bear", "Human" };
		for (int level = 0; level < 18; level++)
		{
			Session.Start();
			// Starting from Bear, which is the expected type for only two levels, shows that the
			// load assigns the type itself instead of keeping the previous value.
			Variables.currentLevelType = Variables.LevelType.Bear;
			UserPrefs.currentLevel = level;
			// Loading the scene directly skips the menus, and the level takes its number from
			// UserPrefs.currentLevel.
			Session.Do("scene FuriousLionAttack", "wait 0.1");
			Assert.Equal(types[level], Variables.currentLevelType.ToString());
			// Row 0 of totalFoodPerLevel at the level's column must equal both the mission count
			// and the number of tagged objects in the scene.
			Assert.Equal(Constants.totalFoodPerLevel[0, level], Variables.currentMissionCount);
			Assert.Equal(Constants.totalFoodPerLevel[0, level], EngineHost.SceneObjects().Count(g => g.CompareTag(tags[level])));
		}
	}

	[Fact]
	public void PlayerSpawnsAtTheLevelsPointWithTheLionessAfterLevelSevenAndAtPointTwoInFreeMode()
	{
		Session.Start();
		// With eight levels unlocked, the career run spawns the player at x 3.5 with the lioness
		// at (7.5, 0, 4). The same unlock count in free mode puts the player at x 1.
		UserPrefs.unlockLevelsArrays[0] = 8;
		Play(skipPreview: false);
		Assert.Equal(new Vector3(3.5f, 0, 0), Player.transform.position);
		Assert.Equal(new Vector3(7.5f, 0, 4), Session.Find("Lioness").transform.position);

		Session.Start();
		UserPrefs.unlockLevelsArrays[0] = 8;
		Play(freeMode: true, skipPreview: false);
		Assert.Equal(new Vector3(1f, 0, 0), Player.transform.position);
	}

	[Fact]
	public void FreeModeStartsWithItsDataAndNoTargetCount()
	{
		Session.Start();
		// Seven unlocked levels plus the enabled flag let the free-mode buttons through without
		// the video prompt.
		UserPrefs.unlockLevelsArrays[0] = 7;
		Variables.freeModeEnabled = true;
		Play(freeMode: true, skipPreview: false);
		// Free mode runs with currentLevel -1, its own FreeModeData object and zero targets.
		// Entering it clears the enabled flag in both Variables and PlayerPrefs.
		Assert.Equal(-1, UserPrefs.currentLevel);
		Assert.NotNull(Session.Find("FreeModeData"));
		Assert.Equal(0, Variables.currentMissionCount);
		Assert.Equal("0", Session.Get<Text>("TargetCount").text);
		Assert.False(Variables.freeModeEnabled);
		Assert.Equal(0, PlayerPrefs.GetInt("FreeModeEnabled"));
		Session.Do("wait 3");
		// Free mode's description comes after the 18 career descriptions, at index 18.
		Assert.Equal(Constants.LEVEL_DESCRIPTION[18], Session.Get<Text>("DescriptionText").text);
		Session.Do("click PreviewCanvas SkipButton", "wait 1", "click Hud OnPauseClick", "wait 0.1");
		// The pause menu shows a fixed objective text in free mode.
		Assert.Equal("Survive and Kill", Session.Get<LevelExitListener>("btn_Home").ObjectiveText.text);
		Session.NoErrors();
	}

	[Fact]
	public void JoystickTouchMovesAndTurnsThePlayerWhichThenCoasts()
	{
		Session.Start();
		Play();
		// Touching at (50, 300) and dragging to (50, 400) pushes the stick straight up, read as
		// position (0, 1). Within a second that runs the player past z 6 and plays the Run clip.
		Session.Do("touch 50 300", "wait 0.1", "touch 50 400", "wait 1");
		// Single picks the one SoundManager source whose clip is named Run and skips sources that
		// have no clip.
		AudioSource run = Session.Find("SoundManager").GetComponents<AudioSource>().Single(a => a.clip != null && a.clip.name == "Run");
		Assert.True(run.isPlaying);
		Assert.Equal(new Vector2(0, 1), Session.Get<EasyMobileJoystick>("Joystick").position);
		Assert.True(Player.transform.position.z > 6f);
		Assert.True(Session.Get<ParticleSystem>("RunningEffect").enableEmission);
		Assert.False(Session.Find("JoystickPopup").activeSelf);
		// The first use of the joystick hides its tutorial popup and logs the tutorial event.
		Assert.True(Session.Logged("Tutorial:JoystickUsed"));

		// Dragging on to x 80 leans the stick right, turning the player past 10 degrees of yaw.
		Session.Do("touch 80 400", "wait 1");
		Assert.True(Player.transform.eulerAngles.y > 10f);
		// Release zeroes the stick and stops the Run sound. AfterRun is forced so that the
		// coasting after it can be measured.
		Session.Do("release", "wait 0.1", "click Player(Clone) Animator.Play AfterRun");
		Assert.Equal(Vector2.zero, Session.Get<EasyMobileJoystick>("Joystick").position);
		Assert.False(run.isPlaying);
		Vector3 released = Player.transform.position;
		// In the first second after release the player still slides more than one unit. Within two
		// more seconds it is nearly at rest, and the run particles stop a second after that.
		Session.Do("wait 1");
		Vector3 coasted = Player.transform.position;
		Assert.True(Vector3.Distance(released, coasted) > 1f);
		Session.Do("wait 2");
		Assert.True(Vector3.Distance(coasted, Player.transform.position) < 1f);
		Session.Do("wait 1");
		Assert.False(Session.Get<ParticleSystem>("RunningEffect").enableEmission);
		Session.NoErrors();
	}

	[Fact]
	public void ThrottleTutorialAndTheOlderMoverFollowTheJoystick()
	{
		Session.Start();
		Play();
		// After the popup is hidden and FlyBar is set to 0.9, the bar is back at 0.5 and the popup
		// shows again 1.1 seconds later.
		Session.Do("click JoystickPopup GameObject.SetActive false", "click FlyBar set_value 0.9", "click FlyBar OnValueChanged", "wait 1.1");
		Assert.True(Session.Find("JoystickPopup").activeSelf);
		Assert.Equal(0.5f, Session.Get<Scrollbar>("FlyBar").value);

		// PlayerMover's Player component is set up by hand, then dragged from (50, 300) to (100,
		// 400). One NavigatePlayer step then moves it 0.2 forward and turns it 0.65 degrees.
		Session.Do("click PlayerMover Player.InitializeComponents", "click PlayerMover Player.InitializeJoystick",
			"touch 50 300", "wait 0.1", "touch 100 400", "wait 0.1");
		Transform mover = Session.Find("PlayerMover").transform;
		Vector3 before = mover.position;
		Session.Do("click PlayerMover Player.NavigatePlayer");
		Assert.Equal(0.2f, mover.position.z - before.z, 3);
		Assert.Equal(0.65f, mover.eulerAngles.y, 3);
	}

	[Fact]
	public void SwipeUpJumpsAndTooShortASwipeDoesNot()
	{
		Session.Start();
		Play();
		var body = Player.GetComponent<Rigidbody>();
		// A 30-pixel upward swipe is too short to jump, so gravity stays on. A 200-pixel swipe
		// jumps and keeps gravity off for between 1 and 1.2 seconds.
		Session.Do("touch 640 200", "wait 0.1", "touch 640 230", "wait 0.1", "release", "wait 0.1");
		Assert.True(body.useGravity);
		Session.Do("touch 640 200", "wait 0.1", "touch 640 400", "wait 0.1", "release", "wait 0.1");
		Assert.False(body.useGravity);
		Session.Do("wait 1");
		Assert.False(body.useGravity);
		Session.Do("wait 0.2");
		Assert.True(body.useGravity);
		Session.NoErrors();
	}

	[Fact]
	public void AnimationStatesDriveSoundSpeedAndAttack()
	{
		Session.Start();
		Play();
		var anim = Player.GetComponent<Animator>();
		var controller = Player.GetComponent<PlayerController>();
		// Default player stats select JumpAnimator2.
		Assert.Equal("JumpAnimator2", anim.runtimeAnimatorController.name);
		var sound = SingeltonBase<SoundManager>.Instance;
		// The run sound and Walk are set first so that TakeOff can be seen to stop the third
		// AudioSource.
		sound.playRunSound();
		anim.SetBool("Walk", true);
		Session.Do("click Player(Clone) Animator.Play TakeOff");
		Assert.False(sound.GetComponents<AudioSource>()[2].isPlaying);
		// Time is halved before Landing so the state can be seen to restore it to 1. Landing sets
		// translateSpeed to 3 and Fly sets it to 7.
		Time.timeScale = 0.5f;
		Session.Do("click Player(Clone) Animator.Play Landing");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(3f, controller.translateSpeed);
		Session.Do("click Player(Clone) Animator.Play Fly");
		Assert.Equal(7f, controller.translateSpeed);
		// Jump, Walk and the attack lock are set before Idle so that entering Idle can be seen to
		// clear all three.
		anim.SetBool("Jump", true);
		Player.GetComponentInChildren<GrabLogic>().allowToAttackAgain = false;
		Session.Do("click Player(Clone) Animator.Play Idle");
		Assert.False(anim.GetBool("Jump"));
		Assert.True(Player.GetComponentInChildren<GrabLogic>().allowToAttackAgain);
		Assert.False(anim.GetBool("Walk"));

		// playWindEffect is called directly on the player and should start the WindEffect
		// particles.
		Session.Do("click Player(Clone) PlayerEffectsController.playWindEffect");
		Assert.True(Session.Get<ParticleSystem>("WindEffect").isPlaying);
		Session.NoErrors();
	}

	[Fact]
	public void JumpControllerFollowsTheSelectedPlayersJumpStat()
	{
		Session.Start();
		// An Item4Jump of 10 selects JumpAnimator4.
		UserPrefs.Item4Jump = 10;
		Play(skipPreview: false);
		Assert.Equal("JumpAnimator4", Player.GetComponent<Animator>().runtimeAnimatorController.name);

		Session.Start();
		UserPrefs.Item4Jump = 1;
		Play(skipPreview: false);
		// Changing Item4Jump back to 5 after Play leaves the controller chosen at load,
		// JumpAnimator1 for a stat of 1.
		UserPrefs.Item4Jump = 5;
		Assert.Equal("JumpAnimator1", Player.GetComponent<Animator>().runtimeAnimatorController.name);

		// A locked player picked falls back to the first player, its index and its stats.
		Session.Start();
		UserPrefs.Item3Jump = 10;
		MenuTests.ToPlayerSelection();
		// IncrementIndex moves to the next, locked player. Play still loads with JumpAnimator2 and
		// PlayerMaterial1, so the raised Item3Jump takes no effect.
		Session.Do("click PlayerSelectionMenu IncrementIndex", "click PlayerSelectionMenu onBtnClick btn_Play", "wait 1.1");
		UserPrefs.Item3Jump = 5;
		Assert.Equal(3, Constants.HorseIndex);
		Assert.Equal("JumpAnimator2", Player.GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.Equal("PlayerMaterial1", Player.GetComponentInChildren<SkinnedMeshRenderer>().material.name);
	}

	[Fact]
	public void CameraFollowsThePlayerAndItsButtonCyclesThePresets()
	{
		Session.Start();
		Play();
		Transform camera = Session.Find("Main Camera").transform;
		// After the player moves to (30, 0, 30), the camera stays within 11 units of a point 1.5
		// above it.
		Session.Do("move Player(Clone) 30 0 30", "wait 0.1");
		Assert.True(Vector3.Distance(camera.position, new Vector3(30, 1.5f, 30)) < 11f);

		Transform body = Session.Find("EmptyBody").transform;
		// Each press advances currentCameraControl. The first press gives 1 with the body at 0
		// degrees, and the next turns it to 317 degrees.
		Session.Do("click Hud OnCameraBtnClick");
		Assert.Equal(1, UserPrefs.currentCameraControl);
		Assert.Equal(0f, body.localEulerAngles.y, 2);
		Session.Do("click Hud OnCameraBtnClick");
		Assert.Equal(317f, body.localEulerAngles.y, 2);
		// Out-of-range values, 8 above and -5 below, both come back as 1 on the next press.
		UserPrefs.currentCameraControl = 8;
		Session.Do("click Hud OnCameraBtnClick");
		Assert.Equal(1, UserPrefs.currentCameraControl);
		UserPrefs.currentCameraControl = -5;
		Session.Do("click Hud OnCameraBtnClick");
		Assert.Equal(1, UserPrefs.currentCameraControl);

		// In play the camera's height eases to the requested one, and it keeps its distance.
		CameraRotation.y = 0.3f;
		Session.Do("wait 1");
		CameraRotation.y = 0;
		// SmoothFollow.height is static; one second of play brings it to 0.3 while the camera
		// stays 10.1 from the body.
		Assert.Equal(0.3f, SmoothFollow.height, 2);
		Assert.Equal(10.1f, Vector3.Distance(camera.position, body.position), 2);
	}

	[Fact]
	public void LevelEndSlowsTimeAndMovesTheCameraToThePlayersEndPoint()
	{
		// Moving the player to z 70 ends the level: time is halved and the camera leaves
		// SmoothFollow for LevelEnd, reaching it within a second. After 3.2 more seconds, time and
		// the follow camera are restored.
		Session.Start("RaceScene");
		Session.Do("wait 1.5", "click Manager LevelsPreview.SkipButton", "wait 2", "move Player(Clone) 0 0 70", "wait 0.1");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(Session.Get<SmoothFollow>("Main Camera").enabled);
		Session.Do("wait 1");
		Assert.True(Vector3.Distance(Session.Find("Main Camera").transform.position, Session.Find("LevelEnd").transform.position) < 0.5f);
		Session.Do("wait 3.2");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Session.Get<SmoothFollow>("Main Camera").enabled);
	}
}
