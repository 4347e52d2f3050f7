// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, resources, player prefs, debug log and GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Outside fixed steps this is a fixed 0.02-second frame scaled by timeScale, whereas Unity
		/// gives the measured time of the last frame.
		/// </summary>
		public static float deltaTime => EngineHost.inFixed ? fixedDeltaTime : 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get => EngineHost.timeScale; set => EngineHost.timeScale = value; }
		public static float time => (float)EngineHost.time;
		public static float realtimeSinceStartup => (float)EngineHost.realtime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches => (Touch[])EngineHost.touches.Clone();
		public static int touchCount => EngineHost.touches.Length;
		public static Touch GetTouch(int index) => EngineHost.touches[index];
		public static bool GetKeyDown(string name) => EngineHost.keysDown.Contains(name);
		public static Vector3 acceleration => EngineHost.accel;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here, while Unity reports the actual screen or window
		/// size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Application
	{
		public static int loadedLevel => EngineHost.level;
		public static string dataPath => Directory.GetCurrentDirectory() + "/Assets";
		public static void LoadLevel(int index) => LoadLevel(index.ToString(CultureInfo.InvariantCulture));

		public static void LoadLevel(string name)
		{
			int i = EngineHost.SceneIndex(name);
			if (i >= 0) EngineHost.pendingLoad = i;
		}

		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}

	public static class Resources
	{
		public static Object Load(string path) => EngineHost.resources.TryGetValue(path, out var prefab) ? prefab : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	// Kept in PlayerPrefs.txt in the current folder, one "kind key value" line each, written on every change.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (var line in System.IO.File.ReadAllLines(File))
					{
						var p = line.Split(' ');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						prefs[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void Save() => System.IO.File.WriteAllLines(File, Prefs.Select(kv =>
			(kv.Value is int ? "i " : kv.Value is float ? "f " : "s ") + Uri.EscapeDataString(kv.Key) + " "
			+ Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
	}

	public static class Debug
	{
		public static void Log(object message) => Print(Text(message));
		public static void LogError(object message) => Print("Error: " + Text(message));

		static string Text(object message) => message is null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);

		static void Print(string line)
		{
			Console.Out.WriteLine(line);
			EngineHost.Log.Add(line);
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0) =>
			EngineHost.draws.Add((image is null ? "null" : image.name) + " at (" + Mathf.F(position.x) + ", " + Mathf.F(position.y) + ", "
				+ Mathf.F(position.width) + ", " + Mathf.F(position.height) + ")");
	}
}
