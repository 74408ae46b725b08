using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in singletons and prefs: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, on prefs of its own, and plays it as a player would.
/// </summary>
static class Play
{
	public static readonly string Prefs = Path.Combine (Path.GetTempPath (), "trackgame-test-" + Environment.ProcessId + ".json");
	static StringWriter s_out = new StringWriter ();

	/// <summary>fresh: empty prefs, else a restart on the prefs of the last run.</summary>
	public static void Start (bool fresh = true, bool guideDone = false, string culture = "en-US")
	{
		CultureInfo.CurrentUICulture = new CultureInfo (culture);
		if (fresh) {
			File.Delete (Prefs);
		}
		if (guideDone) {
			PlayerPrefs.UseFile (Prefs);
			PlayerPrefs.SetInt ("isGuide", 1);
		}
		foreach (Type t in typeof (GameEntry).Assembly.GetTypes ().Where (t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetConstructor (Type.EmptyTypes) != null)) {
			typeof (Singleton<>).MakeGenericType (t).GetField ("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		}
		EngineHost.Reset (Prefs);
		s_out = new StringWriter ();
		Console.SetOut (s_out);
		new GameObject ("Game").AddComponent<GameEntry> ();
		EngineHost.Frame ();
	}

	/// <summary>What was printed since the last call.</summary>
	public static string Output ()
	{
		string text = s_out.ToString ();
		s_out.GetStringBuilder ().Clear ();
		return text;
	}

	public static bool Shown (string viewRoot)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform> ().Any (t => t.parent == null && t.gameObject.name == viewRoot);
	}

	/// <summary>The text of the shown label of that name.</summary>
	public static string Text (string name)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel> ().Single (l => l.gameObject.name == name).text;
	}

	public static bool LabelShown (string name)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel> ().Any (l => l.gameObject.name == name);
	}

	public static void Click (string name)
	{
		Assert.True (EngineHost.Click (name), name + " is not shown");
	}

	public static GameDataModule Game {
		get { return Singleton<DataModuleManager>.GetSingleton ().GetDataModule<GameDataModule> (DataNames.GameDataModule); }
	}

	/// <summary>The roads as a player sees them, nearest first.</summary>
	public static Renderer[] Roads ()
	{
		return UnityEngine.Object.FindObjectsOfType<Renderer> ().Where (r => r.gameObject.layer == 17).OrderBy (r => r.transform.position.z).ToArray ();
	}

	/// <summary>The side of the next road from the one the ball stands on (x 0 before the first).</summary>
	public static DirectionType NextSide ()
	{
		Renderer[] roads = Roads ();
		int current = Array.FindIndex (roads, r => r.material.name == "CurrentRoad");
		float ballX = current < 0 ? 0 : roads [current].transform.position.x;
		return roads [current + 1].transform.position.x > ballX ? DirectionType.RIGHT : DirectionType.LEFT;
	}

	public static void Tap (DirectionType side)
	{
		EngineHost.Tap (side == DirectionType.LEFT ? 100 : Screen.width - 100, 600);
	}

	public static DirectionType Other (DirectionType side)
	{
		return side == DirectionType.LEFT ? DirectionType.RIGHT : DirectionType.LEFT;
	}
}
