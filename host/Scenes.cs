// The scenes and prefabs the scripts look up: objects, names, tags, components, children and scene-set fields; art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using RAIN.Core;

public static class Scenes
{
	/// <summary>
	/// TargetNames and TargetTags line up by index k: 0 and 1 are the humans, 2 is the hunter with
	/// tag Soldier, and the rest are animals. Game assigns targets[k] to LevelsDevelopment and
	/// FreeMode fields by these same indices, so reordering either array changes which prefab each
	/// field gets.
	/// </summary>
	static readonly string[] TargetNames = { "Barney", "Lara_Female", "Hunter", "Stag", "Rabbit", "Wolf", "Bear", "Fox" };
	static readonly string[] TargetTags = { "Human", "Human", "Soldier", "Stag", "Rabbit", "Wolf", "Bear", "Fox" };
	// Level spawn points and the targets' walking loop, in front of the player's spawn points.
	static readonly Vector3[] Loop = { V(0, 0, 20), V(6, 0, 25), V(0, 0, 30), V(-6, 0, 25) };
	/// <summary>
	/// These prefabs are built once in Register and then shared by every later scene build.
	/// </summary>
	static GameObject[] menus, levels, targets;
	static GameObject freeData;

	/// <summary>
	/// Scene builders run on each load, while prefabs are built here only once. menus, levels,
	/// targets and freeData are filled before any scene can load, because the builders read them.
	/// </summary>
	public static void Register()
	{
		EngineHost.AddScene("MenuScene", Menu);
		EngineHost.AddScene("FuriousLionAttack", () => Game(false));
		EngineHost.AddScene("RaceScene", () => Game(true));
		// The selection menu's skill bars are lit after its buttons have reset them.
		EngineHost.SetExecutionOrder(typeof(PlayerChoiceHandler), 100);
		// k comes from Select's index, so Targets/Barney is built with k 0. Each target prefab is
		// a root object at the origin.
		targets = TargetNames.Select((n, k) => Prefab("Targets/" + n, () => Target(k, null, Vector3.zero))).ToArray();
		// Resource numbers are one above the index: Levels/Level1 to Level18 are built by Level(0)
		// to Level(17).
		levels = Enumerable.Range(0, 18).Select(i => Prefab("Levels/Level" + (i + 1), () => Level(i))).ToArray();
		freeData = Prefab("Levels/FreeMode", FreeModeData);
		// MenuManager later receives these three in this order: MainMenu, ModeSelection,
		// PlayerSelectionMenu.
		menus = new[] { Prefab("Menus/MainMenu", MainMenu), Prefab("Menus/ModeSelection", ModeSelection), Prefab("Menus/PlayerSelectionMenu", PlayerSelection) };
		Prefab("Player/Player", Player);
		Prefab("Player/Lioness", Lioness);
		Prefab("Referrer", Referrer);
		Prefab("uGUIMenus/LevelExit", LevelExit);
		Prefab("uGUIMenus/LevelComplete", LevelComplete);
		Prefab("uGUIMenus/LevelFail", LevelFail);
		Prefab("uGUIMenus/Loading", Loading);
		Prefab("uGUIMenus/InAppMessage", InAppMessage);
		Prefab("uGUIMenus/DecorateHomePopup", () => { var g = O("DecorateHomePopup"); Txt("lbl_congratulations", O("Panel", g)); return g; });
		Prefab("uGUIMenus/QuestComplete", QuestComplete);
		// Each foreach pass captures its own n, so each of the three prefabs builds an empty
		// object carrying its own name.
		foreach (var n in new[] { "VideoAdConfirmation", "Settings", "Store" })
			Prefab("uGUIMenus/" + n, () => O(n));
	}

	// ---- helpers
	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
	/// <summary>
	/// Registers the built prefab under a Resources path, so a Resources.Load of that path finds
	/// it. The prefab is also returned, so it can be stored directly in a field.
	/// </summary>
	static GameObject Prefab(string path, Func<GameObject> build)
	{
		var p = EngineHost.MakePrefab(build);
		EngineHost.AddResource(path, p);
		return p;
	}
	/// <summary>
	/// The object is parented with worldPositionStays false and its localPosition is set
	/// afterwards, so pos is relative to the parent. The default pos is the origin.
	/// </summary>
	static GameObject O(string name, GameObject parent = null, string tag = null, Vector3 pos = default)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		if (tag != null) g.tag = tag;
		g.transform.localPosition = pos;
		return g;
	}
	static T A<T>(GameObject g) where T : Component => g.AddComponent<T>();
	static GameObject Off(GameObject g) { g.SetActive(false); return g; }
	static Image Img(string n, GameObject p, string tag = null) => A<Image>(O(n, p, tag));
	static Text Txt(string n, GameObject p, string tag = null) => A<Text>(O(n, p, tag));
	/// <summary>
	/// Every button object gets an Image and a Button. The component T is added last and returned,
	/// and it is usually the listener the menu script needs.
	/// </summary>
	static T Btn<T>(string n, GameObject p, string tag = null) where T : Component
	{
		var g = O(n, p, tag);
		A<Image>(g);
		A<Button>(g);
		return A<T>(g);
	}
	static T Collide<T>(GameObject g, bool trigger) where T : Collider
	{
		var c = A<T>(g);
		c.isTrigger = trigger;
		return c;
	}
	/// <summary>
	/// The center is raised by half the height, so the box rests on the object's origin. For
	/// example, size (1, 2, 1) spans y from 0 to 2.
	/// </summary>
	static BoxCollider Box(GameObject g, bool trigger, Vector3 size)
	{
		var b = Collide<BoxCollider>(g, trigger);
		b.size = size;
		b.center = V(0, size.y / 2, 0);
		return b;
	}
	static SphereCollider Sphere(GameObject g, bool trigger, float r)
	{
		var s = Collide<SphereCollider>(g, trigger);
		s.radius = r;
		return s;
	}
	/// <summary>
	/// Makes a parent named n with children n_1, n_2 and so on at the given local positions. The
	/// fields ending in Parent receive this parent's transform.
	/// </summary>
	static GameObject Points(string n, GameObject p, IEnumerable<Vector3> pts)
	{
		var g = O(n, p);
		int i = 0;
		foreach (var v in pts) O(n + "_" + ++i, g, null, v);
		return g;
	}
	/// <summary>
	/// Shift moves every point by d. Loop shifted by (-20, 0, 10) starts at (-20, 0, 30).
	/// </summary>
	static IEnumerable<Vector3> Shift(IEnumerable<Vector3> pts, Vector3 d) => pts.Select(v => v + d);
	// A blank placeholder asset that has only its name.
	static T Art<T>(string n) where T : UnityEngine.Object
	{
		// The type needs a public constructor that takes one string.
		return (T)Activator.CreateInstance(typeof(T), n);
	}
	static T[] Arts<T>(params string[] names) where T : UnityEngine.Object => names.Select(Art<T>).ToArray();
	/// <summary>
	/// Numbering starts at 1, so Arts&lt;Sprite&gt;("PlayerName", 4) gives PlayerName1 to
	/// PlayerName4.
	/// </summary>
	static T[] Arts<T>(string n, int count) where T : UnityEngine.Object => Enumerable.Range(1, count).Select(i => Art<T>(n + i)).ToArray();

	// ---- shared scene objects
	static void Sound()
	{
		// One clip is made per GameManager.SoundState member, named after it, in the order
		// Enum.GetNames returns the names.
		var s = A<SoundManager>(O("SoundManager"));
		s.clips = Arts<AudioClip>(Enum.GetNames(typeof(GameManager.SoundState)));
		s.runClip = Art<AudioClip>("Run");
	}

	static GameObject Referrer()
	{
		// This object is built both as the Referrer prefab and directly in every scene, each time
		// with the Referrer tag.
		var g = O("Referrer", null, "Referrer");
		A<FadeInOut>(g);
		A<ReferenceScript>(g).sprites = Arts<Sprite>("disable", "enable", "sound-on", "sound-off", "music-on", "music-off");
		return g;
	}

	// ---- MenuScene
	static void Menu()
	{
		Sound();
		Referrer();
		A<Camera>(O("Main Camera", null, "MainCamera", V(-9, 2, -8)));
		var players = O("MenuPlayers");
		var views = O("HorseViewPoints");
		var doors = O("Doors");
		// Player and door i share x = 6i - 9, giving -9, -3, 3 and 9. View point i runs the other
		// way with x = 9 - 6i, so ViewPoint1 lines up with MenuPlayer4.
		for (int i = 0; i < 4; i++)
		{
			O("MenuPlayer" + (i + 1), players, null, V(6 * i - 9, 0, 0));
			O("ViewPoint" + (i + 1), views, null, V(9 - 6 * i, 2, -8));
			O("Door" + (i + 1), doors, null, V(6 * i - 9, 1, 2));
		}
		// doors holds the four Door children in the order they were created.
		A<SelectionMenuDoorsController>(doors).doors = Enumerable.Range(0, 4).Select(i => doors.transform.GetChild(i).gameObject).ToArray();
		O("LightningPos", null, "LightningPos", V(0, 12, 6));
		A<ThunderRotation>(O("Thunder", null, null, V(0, 10, 6)));
		// menus holds prefabs, not scene objects.
		A<MenuManager>(O("MenuManager")).menus = menus;
	}

	static GameObject MainMenu()
	{
		var g = O("MainMenu");
		var l = A<MainMenuListener>(g);
		var stars = O("Stars", g);
		// Star1 to Star18 are made under Stars, one per level.
		l.BrightStarsForAllLevels = Enumerable.Range(1, 18).Select(i => Img("Star" + i, stars)).ToArray();
		l.freemode_lock_image = Img("FreeModeLock", g);
		return g;
	}

	static GameObject ModeSelection()
	{
		var g = O("ModeSelection");
		var l = A<ModeSelectionListner>(g);
		l.cashText = Txt("lbl_Coins", g);
		l.lockImage = Img("FreeModeLock", g);
		return g;
	}

	static GameObject PlayerSelection()
	{
		var g = O("PlayerSelectionMenu", null, "PlayerSelectionMenu");
		var ch = A<PlayerChoiceHandler>(g);
		var buy = A<PlayerBuyController>(g);
		A<PlayerSkills>(g);
		A<SelectionMenuButtonHandler>(g);
		A<BuyPopUpController>(g);
		ch.buyController = buy;
		ch.PlayerNameImage = Img("PlayerName", g);
		ch.PlayerNamesTexture = Arts<Sprite>("PlayerName", 4);
		var names = O("DogNames", g);
		ch.DogName = Enumerable.Range(1, 4).Select(i => Img("DogName" + i, names).gameObject).ToArray();
		// The arrows are stored as GameObjects, not as components.
		ch.nextArrow = Btn<Image>("btn_NextPlayer", g).gameObject;
		ch.preArrow = Btn<Image>("btn_PreviousPlayer", g).gameObject;
		buy.buyPanel = O("BuyPanel", g);
		buy.upgradePanel = O("UpgradePanel", g);
		foreach (var n in new[] { "btn_Play", "btn_Back", "btn_Store", "btn_Unlock" })
		{
			// Btn<Canvas> adds a Canvas as the third component. Only btn_Unlock also gets a
			// CanvasGroup, and each of the four buttons gets its own PlayerSelectionListener.
			var b = Btn<Canvas>(n, g).gameObject;
			if (n == "btn_Unlock") A<CanvasGroup>(b);
			A<PlayerSelectionListener>(b);
		}
		foreach (var n in new[] { "btn_Restore", "btn_UnlockAll", "btn_FreeCoins" }) Btn<Image>(n, g);
		// Each of these texts carries a tag equal to its name, so it can be found by tag as well
		// as by name.
		foreach (var n in new[] { "lbl_CoinsSelectionMenu", "lbl_WolfPrice", "WolfName", "lbl_WolfDescription", "DogDescription" }) Txt(n, g, n);
		A<CanvasGroup>(Img("lock_SelectionMenu", g, "lock_SelectionMenu").gameObject);
		var attack = O("AttackBarPanel", g);
		var health = O("HealthBarPanel", g);
		// Ten attack and ten health segments are made, numbered 1 to 10.
		for (int i = 1; i <= 10; i++)
		{
			Img("WolfAttackbar_" + i, attack);
			Img("WolfHealthbar_" + i, health);
		}
		return g;
	}

	// ---- FuriousLionAttack and RaceScene
	static void Game(bool race)
	{
		// Both game scenes share this build, and race only changes the preview setup, the joystick
		// and the Race extras at the end.
		Sound();
		Referrer();
		var cam = O("Main Camera", null, "MainCamera", V(0, 3, -10));
		A<Camera>(cam);
		A<SmoothFollow>(cam);
		var radar = A<Radar>(cam);
		radar.blipPlayer = Art<Texture>("blipPlayer");
		radar.blipFOV = Art<Texture>("blipFOV");
		radar.radarBG = Art<Texture>("radarBG");
		radar.allBlips = Arts<Texture>("blipHuman", "blipSoldier", "blipWolf", "blipBear", "blipRabbit", "blipStag", "blipFox");
		radar.radarZoom = 1;
		radar.radarXAdjustRatio = 4;
		radar.radarYAdjustRatio = 20;
		radar.radarMaxDistance = 60;
		var spawner = A<PlayerSpawner>(cam);
		// Eighteen spawn points are placed 0.5 apart along x, from 0 to 8.5, the same count as the
		// level prefabs.
		var spawns = Enumerable.Range(0, 18).Select(i => V(0.5f * i, 0, 0)).ToArray();
		spawner.spawningPositionParent = Points("PlayerSpawnPoints", null, spawns).transform;
		spawner.playerMaterials = Arts<Material>("PlayerMaterial", 4);
		A<ScreenShot>(cam);

		// HUD
		var hud = O("Hud", null, "Hud");
		var hudGroup = A<CanvasGroup>(hud);
		var ev = A<EventHandler>(hud);
		ev.enemyImages = Arts<Sprite>("enemyHuman", "enemyWolf", "enemyBear", "enemyRabbit", "enemyStag", "enemySoldier", "enemyFox");
		var loading = O("LoadingImage");
		Img("LoadingBackground", loading);
		A<TipLoader>(loading).lbl_Tip = Txt("lbl_Tip", loading);
		ev.LoadingImage = loading;
		var stats = O("Stats", O("TopLeft", hud));
		A<RectTransform>(stats);
		A<MovementEffect>(stats).A = new Vector2(120, -60);
		ev.staminaBar = Img("StaminaBar", stats);
		ev.speedBar = Img("SpeedBar", stats);
		ev.playerHealthBar = Img("PlayerHealthBar", hud);
		ev.playerHealthBar.fillAmount = 1;
		var enemyPanel = O("EnemyHealthPanel", hud);
		ev.enemyHealthPanel = A<CanvasGroup>(enemyPanel);
		ev.enemyHealthBarBG = Img("EnemyHealthBarBG", enemyPanel);
		ev.enemyHealthBar = Img("EnemyHealthBar", enemyPanel);
		// The blood screen and the three speed popups are built inactive.
		ev.fullBloodScreen = Off(Img("BloodScreen", hud).gameObject);
		ev.landAttackBtn = Img("btn_Attack", hud).gameObject;
		ev.SpeedUpPopUp = Off(O("SpeedUpPopUp", hud));
		ev.SpeedDown = Off(O("SpeedDown", hud));
		ev.StaminaSpeed = Off(O("StaminaSpeed", hud));
		var throttle = A<Scrollbar>(O("FlyBar", hud));
		// The FlyBar Scrollbar and its PlayerControlHandler share one object, and the handler
		// points back at that Scrollbar.
		A<PlayerControlHandler>(throttle.gameObject).FlyBar = throttle;
		var countText = Txt("TargetCount", hud);
		var reminder = Txt("TargetReminder", hud);
		// PlayerBlood is a root object, not a child of the Hud.
		var blood = Img("PlayerBlood", null);

		// preview canvas and joystick
		var pc = O("PreviewCanvas");
		A<PreviewCanvas>(pc);
		var skip = Btn<Image>("btn_Skip", pc).gameObject;
		var black = Off(Img("BlackImage", pc).gameObject);
		var frame = Img("Frame", pc);
		var descPanel = O("LevelDescription", pc);
		A<Animator>(descPanel);
		var desc = Txt("DescriptionText", descPanel);
		var joy = O("Joystick", null, "Joystick");
		// enableJoyStick is true only when building RaceScene.
		A<EasyMobileJoystick>(joy).enableJoyStick = race;

		// Manager
		var m = O("Manager", null, "Manager");
		A<FadeInOut>(m);
		var dev = A<LevelsDevelopment>(m);
		dev.allLevelsData = levels;
		dev.freeModeData = freeData;
		// humans takes targets 0 and 1, and each other field takes one target by its TargetNames
		// index.
		dev.humans = new[] { targets[0], targets[1] };
		dev.shooter = targets[2];
		dev.stag = targets[3];
		dev.rabbit = targets[4];
		dev.wolf = targets[5];
		dev.bear = targets[6];
		dev.fox = targets[7];
		var r = A<Refrences>(m);
		var paths = O("Paths");
		// Human paths 1 and 2 are the Loop moved 20 to the left or right and 10 forward.
		// HumanPath1 runs through (-20,0,30), (-14,0,35), (-20,0,40) and (-26,0,35). HumanPath3
		// and all four animal paths use the unshifted Loop.
		r.HumanPath1Parent = Points("HumanPath1", paths, Shift(Loop, V(-20, 0, 10))).transform;
		r.HumanPath2Parent = Points("HumanPath2", paths, Shift(Loop, V(20, 0, 10))).transform;
		r.HumanPath3Parent = Points("HumanPath3", paths, Loop).transform;
		r.AnimalPath1Parent = Points("AnimalPath1", paths, Loop).transform;
		r.AnimalPath2Parent = Points("AnimalPath2", paths, Loop).transform;
		r.AnimalPath3Parent = Points("AnimalPath3", paths, Loop).transform;
		r.AnimalPath4Parent = Points("AnimalPath4", paths, Loop).transform;
		r.HudCanvas = hudGroup;
		r.targetCountText = countText;
		r.targetReminderText = reminder;
		r.PlayerBlood = blood;
		r.handler = ev;
		var pv = A<PreviewingLevels>(m);
		pv.enabled = !race; // the race has its own preview, LevelsPreview, and its joystick is on from the start
		pc.SetActive(!race); // its canvas with it
		pv.SkipButton = skip;
		pv.blackImage = black;
		pv.frame = frame.gameObject;
		pv.FrameImage = frame;
		pv.levelDescriptionPanel = descPanel;
		pv.DescriptionText = desc;
		pv.attackPopup = Off(O("AttackPopup", hud));
		pv.mapPopup = Off(O("MapPopup", hud));
		pv.JoystickPopup = Off(O("JoystickPopup", hud));
		pv.Joystick = joy;
		// The joystick's two GUITextures are children of the Joystick object, so turning the
		// Joystick off hides both.
		pv.joystickBackground = A<GUITexture>(O("JoystickBackground", joy));
		pv.joystickCursor = A<GUITexture>(O("JoystickCursor", joy));
		pv.eventHandler = ev;
		A<GameOverManager>(m);
		A<StarsPerLevel>(m);
		var free = A<FreeMode>(m);
		var fs = O("FreeModeSpawnPoints");
		// Each free-mode spawn parent holds two points. Animals sit at x ±20 to 25 and humans
		// nearer the middle.
		free.animal1SpawnPointParent = Points("Animal1Spawn", fs, new[] { V(-25, 0, 40), V(-20, 0, 45) }).transform;
		free.animal2SpawnPointParent = Points("Animal2Spawn", fs, new[] { V(25, 0, 40), V(20, 0, 45) }).transform;
		free.animal3SpawnPointParent = Points("Animal3Spawn", fs, new[] { V(-25, 0, 60), V(-20, 0, 65) }).transform;
		free.animal4SpawnPointParent = Points("Animal4Spawn", fs, new[] { V(25, 0, 60), V(20, 0, 65) }).transform;
		free.human1SpawnPointParent = Points("Human1Spawn", fs, new[] { V(-10, 0, 50), V(-5, 0, 55) }).transform;
		free.human2SpawnPointParent = Points("Human2Spawn", fs, new[] { V(10, 0, 50), V(5, 0, 55) }).transform;
		free.human3SpawnPointParent = Points("Human3Spawn", fs, new[] { V(0, 0, 60), V(0, 0, 70) }).transform;
		free.male1 = targets[0];
		free.female1 = targets[1];
		free.hunter = targets[2];
		free.stag = targets[3];
		free.rabbit = targets[4];
		free.wolf = targets[5];
		free.bear = targets[6];
		free.fox = targets[7];
		A<PauseResume>(m);

		// world
		Sphere(O("PerformenceTrigger", null, "PerformenceTrigger"), true, 50);
		// The cave's 4 by 4 by 4 trigger box rests on the ground at (-20, 0, 10).
		var cave = O("foxSilhoutte", null, null, V(-20, 0, 10));
		A<SilhoutteController>(cave);
		Box(cave, true, V(4, 4, 4));
		A<SnowPositionController>(O("Snow", null, null, V(0, 10, 7)));
		var cal = O("CalibrationMenu");
		A<CalibrationMenuListener>(cal).calibrationText = Txt("lbl_Calibration", cal);
		// A breakable piece and two characters, driven through their public calls.
		var piece = O("ShatterPiece", null, null, V(30, 0, 30));
		// The kinematic body keeps the piece from falling or being pushed by its ConstantForce
		// until a script changes isKinematic. AutoGenratingLevels receives all eight target
		// prefabs.
		A<Rigidbody>(piece).isKinematic = true;
		Box(piece, false, V(1, 1, 1));
		A<ConstantForce>(piece);
		A<ShatterScatterScript>(piece);
		A<RigidBodyFPSDrop>(piece);
		A<MissingScript>(piece);
		A<AutoGenratingLevels>(piece).Objects = targets;
		// The older joystick mover (class Player), on an object of its own.
		var mover = O("PlayerMover", null, null, V(-30, 0, -30));
		A<global::Player>(mover);
		A<CharacterController>(mover);
		A<Animator>(mover);
		// The cast to NPC types the array so that NPCAlly and NPCQuest go through one loop. Each
		// gets a kinematic Rigidbody and an Animator.
		foreach (var npc in new[] { A<NPCAlly>(O("NPCAlly", null, null, V(-30, 0, 30))), (NPC)A<NPCQuest>(O("NPCQuest", null, null, V(-30, 0, 40))) })
		{
			A<Rigidbody>(npc.gameObject).isKinematic = true;
			A<Animator>(npc.gameObject);
		}
		// Race adds its objects after all shared ones, putting its LevelsPreview on the same
		// Manager.
		if (race) Race(m, cam);
	}

	static void Race(GameObject m, GameObject cam)
	{
		var lp = A<LevelsPreview>(m);
		var groups = O("PreviewPoints");
		// Each of the 18 groups has three points. Only the last point varies, with x = 0.5 per
		// group, the same x as that index's player spawn point.
		for (int i = 0; i < 18; i++)
			Points("PreviewGroup" + (i + 1), groups, new[] { V(0, 12, -30), V(0, 8, 10), V(0.5f * i, 3, -10) });
		lp.PreviewPointsMainParent = groups.transform;
		// Eighteen movement speeds are set, all 15, one per preview group.
		lp.cameraMovementSpeed = Enumerable.Repeat(15f, 18).ToArray();
		var canvas = O("RaceCanvas");
		lp.BlackImage = Img("RaceBlackImage", canvas);
		lp.ButtonSkip = Btn<Image>("btn_SkipRace", canvas).GetComponent<Button>();
		lp.CountDownText = Txt("CountDownText", canvas);
		A<Animator>(lp.CountDownText.gameObject);
		lp.AIPlayerDots = Enumerable.Range(1, 2).Select(i => Img("AIDot" + i, canvas)).ToArray();
		// The AI dots start disabled.
		foreach (var d in lp.AIPlayerDots) d.enabled = false;
		var stable = O("Stable");
		lp.Stable = stable.transform;
		// Two doors are made under Stable, at x -1 with Angle 90 and at x 1 with Angle -90.
		lp.stableDoors = new[] { 90f, -90f }.Select((a, i) => { var s = A<StableDoors>(O("StableDoor" + (i + 1), stable, null, V(2 * i - 1, 0, 2))); s.Angle = a; return s; }).ToArray();
		// Stable positions use the same 0.5 step along x as the spawn points, one unit behind them
		// at z -1.
		lp.StablePositionsPerLevelParent = Points("StablePositions", null, Enumerable.Range(0, 18).Select(i => V(0.5f * i, 0, -1))).transform;
		// FinsihLine's trigger is at z 80 and LevelEndEffect's at z 70. Both are 40 wide, 6 high
		// and 2 deep, so anything moving along +z from the start meets the end effect first.
		var line = O("FinsihLine", null, null, V(0, 0, 80));
		A<FinsihLine>(line);
		Box(line, true, V(40, 6, 2));
		var end = O("LevelEndEffect", null, null, V(0, 0, 70));
		A<LevelEndEffect>(end);
		Box(end, true, V(40, 6, 2));
		for (int i = 1; i <= 2; i++)
		{
			// The AI horses stand at x -4 and -8, tagged AIHorses, with solid, non-trigger boxes.
			var h = O("AIHorse" + i, null, "AIHorses", V(-4 * i, 0, 0));
			A<Animator>(h);
			Box(h, false, V(1, 2, 2));
		}
		// HorseStable's trigger is at z 95, beyond the finish line.
		var home = O("HorseStable", null, null, V(-6, 0, 95));
		A<HorseStable>(home);
		Box(home, true, V(20, 6, 6));
	}

	// ---- gameplay prefabs
	static GameObject Target(int k, GameObject parent, Vector3 pos)
	{
		// This builds both the Targets prefabs, which are roots at the origin, and the targets
		// inside FreeModeData, which are parented and spread out.
		var g = O(TargetNames[k], parent, TargetTags[k], pos);
		A<EnemyHealthController>(g).healthToReduce = 25;
		A<MovementAI>(g);
		A<Animator>(g);
		A<Rigidbody>(g).isKinematic = true;
		Box(g, false, V(1, 2, 1.5f));
		O("PreviewPoint", g, null, V(0, 3, -6));
		// The humans (k 0 and 1) get a default AIRig. The wolf and bear (k 5 and 6) get one with
		// the SmallEye sensor. The hunter (k 2) gets the Soldier scripts and a trigger sphere of
		// radius 6 next to its solid box.
		if (k < 2) A<AIRig>(g);
		if (k == 5 || k == 6) A<AIRig>(g).sensors = new[] { "SmallEye" };
		if (k == 2)
		{
			A<Soldier>(g);
			A<PlayerDetectorSoldier>(g);
			Sphere(g, true, 6);
		}
		return g;
	}

	static GameObject Level(int i)
	{
		var g = O("Level" + (i + 1));
		A<LevelsDataListener>(g);
		// Every level has four spawn points at the Loop positions.
		for (int k = 0; k < Loop.Length; k++) O("SpawnPoint" + (k + 1), g, null, Loop[k]);
		// Only Level1 (i 0) gets the attack tutorial trigger, and only Level7 (i 6) gets the cow.
		if (i == 0)
		{
			var t = O("AttackTutorial", g, null, V(0, 0, 12));
			Sphere(t, true, 3);
			A<AttackTutorial>(t);
		}
		if (i == 6)
		{
			var cow = O("Cow", g, null, V(12, 0, 12));
			var walk = A<TranslateObject>(cow);
			walk.speed = V(0, 0, 1);
			// The cow's walk has speed (0, 0, 1) but starts disabled.
			walk.enabled = false;
			A<Animator>(cow);
			A<Rigidbody>(cow).isKinematic = true;
		}
		return g;
	}

	static GameObject FreeModeData()
	{
		var g = O("FreeModeData");
		// Eight targets are placed 8 apart along x, from -28 to 28, at z 20.
		for (int k = 0; k < TargetNames.Length; k++) Target(k, g, V(8 * k - 28, 0, 20));
		return g;
	}

	static GameObject Player()
	{
		var g = O("Player", null, "Player");
		var anim = A<Animator>(g);
		// Animator states are attached by name, and AfterRun is attached with no state object.
		EngineHost.AttachState(anim, "Idle", new Idle());
		EngineHost.AttachState(anim, "TakeOff", new TakeOff());
		EngineHost.AttachState(anim, "Fly", new Fly());
		EngineHost.AttachState(anim, "Landing", new Landing());
		EngineHost.AttachState(anim, "AfterRun", null);
		A<Rigidbody>(g);
		Box(g, false, V(1, 2, 2));
		O("EmptyBody", g, null, V(0, 1.5f, 0));
		var grab = O("GrabLogic", g, null, V(0, 0, 1.5f));
		A<GrabLogic>(grab);
		Sphere(grab, true, 1.5f);
		// This child is named after its component: a trigger of radius 1 at height 1.
		Sphere(O("SphereCollider", g, null, V(0, 1, 0)), true, 1);
		O("HumansPositionAfterAttack", g, null, V(0, 0, 1.5f));
		O("AnimalsPositionAfterAttack", g, null, V(0, 0, 1.5f));
		O("LevelEnd", g, null, V(3, 2, 4));
		// Each P call adds a child object with a ParticleSystem, named n, under the player.
		ParticleSystem P(string n) => A<ParticleSystem>(O(n, g));
		P("WindEffect");
		var run = P("RunningEffect");
		P("WaterEffect");
		A<SkinnedMeshRenderer>(O("Body", g));
		var pc = A<PlayerController>(g);
		pc.runningEffect = run;
		pc.attackEffectOnPlayer = P("AttackEffect");
		var swipe = A<JumpOnSwipe>(g);
		swipe.MinSwipeDistance = 50;
		swipe.SwipeAllowedVariance = 200;
		// Four jump controllers are made, JumpAnimator1 to JumpAnimator4.
		A<PlayerJumpSetter>(g).jumpAnimators = Arts<RuntimeAnimatorController>("JumpAnimator", 4);
		A<PlayerEffectsController>(g);
		var attack = A<PlayerAttackController>(g);
		attack.fireBallAfterEffect = P("FireBallEffect");
		attack.fireBreath = P("FireBreath");
		attack.weaponAfterEffect = P("WeaponEffect");
		return g;
	}

	static GameObject Lioness()
	{
		var g = O("Lioness");
		A<Animator>(g);
		A<AIRig>(g);
		var d = A<DetectEnemy>(g);
		d.MoveSpeed = 6;
		d.AttackAmmount = 25;
		d.AttackDelay = 1;
		return g;
	}

	// ---- panels (Resources uGUIMenus/*)
	static GameObject LevelExit()
	{
		var g = O("LevelExit", null, "LevelExit");
		Off(Img("Background", g).gameObject);
		var panel = O("MainPanel", g);
		var anim = A<Animator>(panel);
		var objective = Txt("ObjectiveText", panel);
		foreach (var n in new[] { "btnCancel", "btn_Resume", "btn_Restart", "btn_Home", "btn_Next", "btnMusic", "btnSound", "TiltSensitivity" })
		{
			// TiltSensitivity gets its listener on a Scrollbar instead of a button. btnMusic and
			// btnSound are tagged with their own names, and the rest are untagged. Every listener
			// shares the objective text and the panel's Animator.
			var l = n == "TiltSensitivity" ? A<LevelExitListener>(A<Scrollbar>(O(n, panel)).gameObject) : Btn<LevelExitListener>(n, panel, n.StartsWith("btnM") || n.StartsWith("btnS") ? n : null);
			l.ObjectiveText = objective;
			l.MainPanel = anim;
		}
		return g;
	}

	static GameObject LevelComplete()
	{
		var g = O("LevelComplete");
		var l = A<LevelCompleteListener>(g);
		// These buttons get a RectTransform, Image and Button but no listener. The
		// LevelCompleteListener on the root holds them.
		Button B(string n) { var b = O(n, g); A<RectTransform>(b); A<Image>(b); return A<Button>(b); }
		l.btnNext = B("btn_Next");
		l.btn_Home = B("btn_Home");
		l.btn_retry = B("btn_Retry");
		l.TimeText = Txt("lbl_Time", g);
		l.MaxSpeed = Txt("lbl_MaxSpeed", g);
		l.LevelReward = Txt("lbl_LevelReward", g);
		l.TotalCash = Txt("lbl_TotalCash", g);
		l.LeftStar = Img("LeftStar", g);
		l.MiddleStar = Img("MiddleStar", g);
		l.RightStar = Img("RightStar", g);
		return g;
	}

	static GameObject LevelFail()
	{
		var g = O("LevelFail");
		// As in LevelExit, the music and sound buttons carry tags equal to their names.
		Btn<Image>("btnMusic", g, "btnMusic");
		Btn<Image>("btnSound", g, "btnSound");
		Btn<LevelExitListener>("btn_Retry", g);
		Btn<LevelExitListener>("btn_Home", g);
		return g;
	}

	static GameObject Loading()
	{
		var g = O("Loading");
		A<Loading>(g).AdsImage = Img("AdsImage", g);
		A<TipLoader>(g).lbl_Tip = Txt("lbl_Tip", g);
		return g;
	}

	static GameObject InAppMessage()
	{
		var g = O("InAppMessage");
		var l = A<InAppMessageListener>(g);
		l.nothingToRestoreText = Txt("lbl_NothingToRestore", g);
		l.somethingToRestoreText = Txt("lbl_SomethingToRestore", g);
		Btn<Image>("btn_OK", g);
		return g;
	}

	static GameObject QuestComplete()
	{
		var g = O("QuestComplete", null, "QuestComplete");
		A<CanvasGroup>(Img("img_Share", g).gameObject);
		// Each of the eight buttons gets a CanvasGroup and its own QuestCompleteListener.
		foreach (var n in new[] { "btn_Resume", "btn_Cancel", "btn_Next", "btn_Restart", "btn_Home", "btn_Facebook", "btn_Twitter", "btn_Everyplay" })
		{
			var b = Btn<Image>(n, g).gameObject;
			A<CanvasGroup>(b);
			A<QuestCompleteListener>(b);
		}
		return g;
	}
}
