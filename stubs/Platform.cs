// Stand-in for the engine's platform services (UnityEngine.Input, Touch, TouchPhase, KeyCode,
// Screen, Time, Application, SystemLanguage, Debug, PlayerPrefs): only the members the game
// calls. Input, screen size and time are set by EngineHost each frame; prefs live in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { A, D }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>This host has touch input only: no key or mouse button is ever down.</summary>
	public static class Input
	{
		internal static Touch[] s_touches = new Touch[0];
		public static Vector3 mousePosition;

		public static int touchCount { get { return s_touches.Length; } }

		public static Touch GetTouch (int index) { return s_touches [index]; }

		public static bool GetKeyDown (KeyCode key) { return false; }

		public static bool GetMouseButtonDown (int button) { return false; }

		public static bool GetMouseButton (int button) { return false; }

		public static bool GetMouseButtonUp (int button) { return false; }

		public static float GetAxis (string axisName) { return 0; }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public enum SystemLanguage
	{
		Unknown, English, Italian, Spanish, Turkish, Thai, Indonesian, Portuguese, Chinese,
		ChineseSimplified, ChineseTraditional, German, Russian, Japanese, Korean
	}

	public static class Application
	{
		/// <summary>The process culture's language (from LANG here); Unknown for others.</summary>
		public static SystemLanguage systemLanguage {
			get {
				CultureInfo c = CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName) {
				case "en": return SystemLanguage.English;
				case "it": return SystemLanguage.Italian;
				case "es": return SystemLanguage.Spanish;
				case "tr": return SystemLanguage.Turkish;
				case "th": return SystemLanguage.Thai;
				case "id": return SystemLanguage.Indonesian;
				case "pt": return SystemLanguage.Portuguese;
				case "de": return SystemLanguage.German;
				case "ru": return SystemLanguage.Russian;
				case "ja": return SystemLanguage.Japanese;
				case "ko": return SystemLanguage.Korean;
				case "zh": return c.Name.Contains ("Hant") || c.Name.EndsWith ("TW") || c.Name.EndsWith ("HK")
					? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open url: " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	/// <summary>
	/// Integer prefs kept in a JSON file, written on every change: TRACKGAME_PREFS names the file,
	/// else PlayerPrefs.json in the user's local application data folder, under TrackGame.
	/// </summary>
	public static class PlayerPrefs
	{
		static string s_path;
		static Dictionary<string, int> s_values;

		public static string DefaultPath {
			get {
				return Environment.GetEnvironmentVariable ("TRACKGAME_PREFS") ?? Path.Combine (
					Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "TrackGame", "PlayerPrefs.json");
			}
		}

		/// <summary>Host call: read the prefs from this file (empty when it does not exist).</summary>
		public static void UseFile (string path)
		{
			s_path = path;
			s_values = File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, int>> (File.ReadAllText (path)) : new Dictionary<string, int> ();
		}

		static Dictionary<string, int> Values {
			get {
				if (s_values == null) {
					UseFile (DefaultPath);
				}
				return s_values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (s_path)));
			File.WriteAllText (s_path, JsonSerializer.Serialize (s_values));
		}
	}
}
