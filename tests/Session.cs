/*
 * Resets the engine and saved progress to a fresh game, loads a scene through the host, then lets
 * tests send host commands, look up scene objects and check the engine log. Start comes first in
 * each test, because it resets the engine state that the other helpers read.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on fresh progress, and drives it with the host's commands.
/// </summary>
static class Session
{
	public static void Start(string scene = "0")
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		// Fresh progress: only the first level and the first player are unlocked, and each of the
		// 18 levels has zero stars.
		UserPrefs.unlockLevelsArrays[0] = 1;
		UserPrefs.playerUnlockArray = new[] { true, false, false, false };
		UserPrefs.LevelsStars = new int[18];
		UserPrefs.playerID = UserPrefs.totalCoins = 0;
		UserPrefs.currentLevel = 0;
		UserPrefs.isSound = UserPrefs.isMusic = true;
		UserPrefs.isIgnoreAds = false;
		Variables.currentModeType = Variables.ModeType.CAREERMODE;
		Variables.freeModeEnabled = Variables.isPaused = Variables.isBtnRestoreSource = false;
		Directory.CreateDirectory(Application.dataPath + "/Desktop");
		Scenes.Register();
		Program.Load(scene);
	}

	/// <summary>
	/// Runs host commands; a command the host cannot carry out fails the test.
	/// </summary>
	public static string Do(params string[] commands)
	{
		var output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured so the host's replies can be checked and returned. The
		// finally block puts the console back even if a command throws.
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
				Program.Execute(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		// The host reports a failed command as text containing "error:", not as an exception.
		Assert.DoesNotContain("error:", output.ToString());
		return output.ToString();
	}

	public static GameObject Find(string name)
	{
		// Instantiated prefabs are named with "(Clone)", so a menu is found by its prefab name.
		// With no match this returns null, and Get then throws.
		return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name || g.name == name + "(Clone)");
	}

	public static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	public static bool Logged(string text)
	{
		return EngineHost.Log.Any(line => line.Contains(text));
	}

	public static void NoErrors()
	{
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Error"));
	}
}
