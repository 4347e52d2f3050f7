/*
 * The static constructor runs Load on first use of any member, after the field initializers, so
 * each initial value is the fallback for a key that was never saved. Keep pairs each field with
 * its PlayerPrefs key for both reading and writing. Level stars are kept apart under their own
 * keys, and currentLevel is never stored; it is derived in Load.
 */
using UnityEngine;

/// <summary>
/// The player's progress and settings, kept in PlayerPrefs and read when first used.
/// </summary>
public class UserPrefs
{
	public static int currentLevel = 0;
	public static int currentEpisode = 1;
	public static int currentPlayer;
	public static int playerID = 0;
	public static int totalCoins;
	public static int[] unlockLevelsArrays = { 1 };
	public static bool[] episodeUnlockArray = { true };
	/// <summary>
	/// Player 0 starts unlocked; the length of four sets how many PlayerUnlock keys Keep reads and
	/// writes.
	/// </summary>
	public static bool[] playerUnlockArray = { true, false, false, false };
	/// <summary>
	/// One entry per level, indexed by currentLevel; Keep never touches these, only LevelsPrefsSave
	/// and LevelsPrefsLoad do.
	/// </summary>
	public static int[] LevelsStars = new int[18];
	public static bool isIgnoreAds;
	public static bool isAmazonBuild = false;
	public static bool isTwitterAnnouncer;
	public static bool isFbFan;
	public static bool isSound = true;
	public static bool isMusic = true;
	public static bool canRecord = false;
	public static bool gemAwardedOnTwitterShare;
	public static int currentChallenge1, currentChallenge2, currentChallenge3, currentChallenge4, currentChallenge5, currentChallenge6;
	public static int currentCameraControl;
	public static int Item1Speed = 5, Item1Stamina = 5, Item1Jump = 5;
	public static int Item2Speed = 5, Item2Stamina = 5, Item2Jump = 5;
	public static int Item3Speed = 5, Item3Stamina = 5, Item3Jump = 5;
	public static int Item4Speed = 5, Item4Stamina = 5, Item4Jump = 5;
	public static int Item5Speed = 5, Item5Stamina = 5, Item5Jump = 5;

	/// <summary>
	/// Field initializers have already run here, so Load reads with those values as defaults.
	/// </summary>
	static UserPrefs()
	{
		Load();
	}

	/// <summary>
	/// With save set, the value is written first, so the read returns it; otherwise the current
	/// field value is the fallback. E.g. on a first run with no TotalCoins key and totalCoins 0,
	/// the result is 0.
	/// </summary>
	static int Int(string key, int value, bool save)
	{
		if (save)
			PlayerPrefs.SetInt(key, value);
		return PlayerPrefs.GetInt(key, value);
	}

	/// <summary>
	/// Stored as 1 or 0; any other saved number reads as false.
	/// </summary>
	static bool Bool(string key, bool value, bool save)
	{
		return Int(key, value ? 1 : 0, save) == 1;
	}

	/// <summary>
	/// Writes every value when save is set, and reads every value back either way.
	/// </summary>
	static void Keep(bool save)
	{
		currentEpisode = Int("CurrentEpisode", currentEpisode, save);
		currentPlayer = Int("CurrentPlayer", currentPlayer, save);
		playerID = Int("PlayerID", playerID, save);
		totalCoins = Int("TotalCoins", totalCoins, save);
		// Keys are the name plus the index, starting at UnlockLevels0; the array's length decides
		// how many are read, and an unsaved index keeps its initial value.
		for (int i = 0; i < unlockLevelsArrays.Length; i++)
			unlockLevelsArrays[i] = Int("UnlockLevels" + i, unlockLevelsArrays[i], save);
		for (int i = 0; i < episodeUnlockArray.Length; i++)
			episodeUnlockArray[i] = Bool("EpisodeUnlock" + i, episodeUnlockArray[i], save);
		for (int i = 0; i < playerUnlockArray.Length; i++)
			playerUnlockArray[i] = Bool("PlayerUnlock" + i, playerUnlockArray[i], save);
		isIgnoreAds = Bool("IgnoreAds", isIgnoreAds, save);
		isTwitterAnnouncer = Bool("TwitterAnnouncer", isTwitterAnnouncer, save);
		isFbFan = Bool("FbFan", isFbFan, save);
		isSound = Bool("Sound", isSound, save);
		isMusic = Bool("Music", isMusic, save);
		canRecord = Bool("CanRecord", canRecord, save);
		gemAwardedOnTwitterShare = Bool("GemAwardedOnTwitterShare", gemAwardedOnTwitterShare, save);
		currentChallenge1 = Int("Challenge1", currentChallenge1, save);
		currentChallenge2 = Int("Challenge2", currentChallenge2, save);
		currentChallenge3 = Int("Challenge3", currentChallenge3, save);
		currentChallenge4 = Int("Challenge4", currentChallenge4, save);
		currentChallenge5 = Int("Challenge5", currentChallenge5, save);
		currentChallenge6 = Int("Challenge6", currentChallenge6, save);
		currentCameraControl = Int("CameraControl", currentCameraControl, save);
		Item1Speed = Int("Item1Speed", Item1Speed, save);
		Item1Stamina = Int("Item1Stamina", Item1Stamina, save);
		Item1Jump = Int("Item1Jump", Item1Jump, save);
		Item2Speed = Int("Item2Speed", Item2Speed, save);
		Item2Stamina = Int("Item2Stamina", Item2Stamina, save);
		Item2Jump = Int("Item2Jump", Item2Jump, save);
		Item3Speed = Int("Item3Speed", Item3Speed, save);
		Item3Stamina = Int("Item3Stamina", Item3Stamina, save);
		Item3Jump = Int("Item3Jump", Item3Jump, save);
		Item4Speed = Int("Item4Speed", Item4Speed, save);
		Item4Stamina = Int("Item4Stamina", Item4Stamina, save);
		Item4Jump = Int("Item4Jump", Item4Jump, save);
		Item5Speed = Int("Item5Speed", Item5Speed, save);
		Item5Stamina = Int("Item5Stamina", Item5Stamina, save);
		Item5Jump = Int("Item5Jump", Item5Jump, save);
	}

	public static void Save()
	{
		// Keep(true) also reads every value back, so the fields end up equal to what was written;
		// PlayerPrefs.Save then writes the store to disk.
		Keep(true);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads the saved values. The current level is not saved: it becomes the newest unlocked
	/// level.
	/// </summary>
	public static void Load()
	{
		Keep(false);
		// With the default unlockLevelsArrays of { 1 }, currentLevel becomes 0; a saved 5 gives
		// level 4.
		currentLevel = unlockLevelsArrays[0] - 1;
	}

	public static void LevelsPrefsSave()
	{
		// The keys are one-based while the array is zero-based: LevelsStars[0] goes to Level1Stars
		// and LevelsStars[17] to Level18Stars.
		for (int i = 0; i < LevelsStars.Length; i++)
			PlayerPrefs.SetInt("Level" + (i + 1) + "Stars", LevelsStars[i]);
		PlayerPrefs.Save();
	}

	public static void LevelsPrefsLoad()
	{
		// Load does not call this, so stars keep their current values until it runs; those values
		// are also the fallback for any missing key.
		for (int i = 0; i < LevelsStars.Length; i++)
			LevelsStars[i] = PlayerPrefs.GetInt("Level" + (i + 1) + "Stars", LevelsStars[i]);
	}
}
