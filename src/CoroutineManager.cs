using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines for classes that are not behaviours, one per type.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
	Dictionary<CoroutineManagerType, Coroutine> m_coroutines = new Dictionary<CoroutineManagerType, Coroutine> ();

	static CoroutineManager Instance {
		get {
			CoroutineManager[] found = FindObjectsOfType<CoroutineManager> ();
			return found.Length > 0 ? found [0] : new GameObject ("CoroutineManager").AddComponent<CoroutineManager> ();
		}
	}

	/// <summary>Starts the routine, stopping the one of the same type first.</summary>
	public static void CreateCoroutine (CoroutineManagerType type, IEnumerator routine)
	{
		DestroyCoroutine (type);
		CoroutineManager manager = Instance;
		manager.m_coroutines [type] = manager.StartCoroutine (routine);
	}

	public static void DestroyCoroutine (CoroutineManagerType type)
	{
		CoroutineManager manager = Instance;
		Coroutine coroutine;
		if (manager.m_coroutines.TryGetValue (type, out coroutine)) {
			manager.StopCoroutine (coroutine);
			manager.m_coroutines.Remove (type);
		}
	}
}
