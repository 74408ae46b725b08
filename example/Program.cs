// Plays the engine host and no more: makes the start object, runs frames, and reads commands
// from standard input, one a line: "tap X Y" (a finger down and up at that screen point, over no
// UI), "click NAME" (a tap on the shown UI object of that name), "wait SECONDS". After the start
// and after each command it prints the screen: the roads, and each open view with its shown
// labels and buttons.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main ()
	{
		EngineHost.Reset (PlayerPrefs.DefaultPath);
		new GameObject ("Game").AddComponent<GameEntry> ();
		EngineHost.Frame ();
		PrintScreen ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			Console.WriteLine ("> " + line);
			if (words [0] == "tap" && words.Length == 3) {
				EngineHost.Tap (Number (words [1]), Number (words [2]));
			} else if (words [0] == "click" && words.Length == 2) {
				if (!EngineHost.Click (words [1])) {
					Console.WriteLine ("nothing named " + words [1] + " is shown");
				}
			} else if (words [0] == "wait" && words.Length == 2) {
				EngineHost.Wait (Number (words [1]));
			} else {
				Console.WriteLine ("commands: tap X Y, click NAME, wait SECONDS");
				continue;
			}
			PrintScreen ();
		}
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static GameObject Root (Component c)
	{
		Transform t = c.transform;
		while (t.parent != null) {
			t = t.parent;
		}
		return t.gameObject;
	}

	/// <summary>A widget under a switched-off tween is not drawn: the game hides hints that way.</summary>
	static bool Drawn (Component c)
	{
		for (Transform t = c.transform; t != null; t = t.parent) {
			UITweener tween = t.gameObject.GetComponent<UITweener> ();
			if (tween != null && !tween.enabled) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The screen as text: the scene's renderers by distance (material, world x and z), then each
	/// open view with its drawn labels and its buttons.
	/// </summary>
	static void PrintScreen ()
	{
		Console.WriteLine ("-- screen " + Screen.width + "x" + Screen.height + ", centre line at x " + Screen.width / 2);
		Renderer[] renderers = UnityEngine.Object.FindObjectsOfType<Renderer> ().OrderBy (r => r.transform.position.z).ToArray ();
		if (renderers.Length > 0) {
			Console.WriteLine ("scene: " + string.Join (" ", renderers.Select (r => r.material.name + "(" + r.transform.position.x + "," + r.transform.position.z + ")")));
		}
		UILabel[] labels = UnityEngine.Object.FindObjectsOfType<UILabel> ().Where (Drawn).ToArray ();
		UIEventListener[] buttons = UnityEngine.Object.FindObjectsOfType<UIEventListener> ();
		foreach (GameObject view in labels.Select (Root).Concat (buttons.Select (Root)).Distinct ()) {
			Console.WriteLine ("[" + view.name + "]");
			foreach (UILabel label in labels.Where (l => Root (l) == view)) {
				Console.WriteLine ("  " + label.gameObject.name + ": " + label.text);
			}
			Console.WriteLine ("  buttons: " + string.Join (", ", buttons.Where (b => Root (b) == view).Select (b => b.gameObject.name)));
		}
	}
}
