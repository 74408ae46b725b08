using System.Collections.Generic;
using UnityEngine;

public class ViewTools
{
	/// <summary>Every object of the tree by name, inactive ones too.</summary>
	public static Dictionary<string, GameObject> collectAllGameObjects (GameObject root)
	{
		Dictionary<string, GameObject> result = new Dictionary<string, GameObject> ();
		Collect (root, result);
		return result;
	}

	static void Collect (GameObject go, Dictionary<string, GameObject> result)
	{
		result [go.name] = go;
		foreach (Transform child in go.transform) {
			Collect (child.gameObject, result);
		}
	}

	/// <summary>The delegate runs when go is clicked.</summary>
	public static void subscribeButtonEvent (GameObject go, EventDelegate eventDelegate)
	{
		UIEventListener.Get (go).onClick += (clicked) => eventDelegate.Execute ();
	}
}
