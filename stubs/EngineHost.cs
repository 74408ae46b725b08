// The host side of the engine stand-in: what the engine does around the game's scripts. It
// clears the scene, runs frames (Start, Update, LateUpdate, coroutines), and plays the input of
// a finger on the screen or on a UI object.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1 / 60f;

		/// <summary>An empty scene, no input, time 0, prefs from that file, assets read anew.</summary>
		public static void Reset (string prefsPath)
		{
			foreach (GameObject go in Scene.Objects.ToList ()) {
				go.DestroyTree ();
			}
			MonoBehaviour.s_coroutines.Clear ();
			Resources.s_loaded.Clear ();
			SetTouches ();
			Time.time = 0;
			AudioListener.volume = 1;
			UICamera.hoveredObject = null;
			PlayerPrefs.UseFile (prefsPath);
		}

		public static void Frame ()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			List<MonoBehaviour> live = Object.FindObjectsOfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour b in live.Where (b => !b.m_started)) {
				b.m_started = true;
				b.Call ("Start");
			}
			foreach (MonoBehaviour b in live) {
				b.Call ("Update");
			}
			foreach (MonoBehaviour b in live) {
				b.Call ("LateUpdate");
			}
			foreach (Coroutine c in MonoBehaviour.s_coroutines.ToList ()) {
				if (!c.m_done && c.m_owner.gameObject.activeInHierarchy && Time.time >= c.m_resumeAt) {
					MonoBehaviour.Step (c);
				}
			}
		}

		/// <summary>Frames for that many seconds.</summary>
		public static void Wait (float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime) {
				Frame ();
			}
		}

		public static void SetTouches (params Touch[] touches)
		{
			Input.s_touches = touches;
		}

		/// <summary>A finger down and up at that screen point, over no UI.</summary>
		public static void Tap (float x, float y)
		{
			Press (new Vector2 (x, y));
		}

		/// <summary>
		/// A tap on the shown UI object of that name: it is the hovered object and a finger is on
		/// it while its click fires. False when no such object is shown.
		/// </summary>
		public static bool Click (string name)
		{
			UIEventListener listener = Object.FindObjectsOfType<UIEventListener> ().LastOrDefault (l => l.gameObject.name == name);
			if (listener == null) {
				return false;
			}
			UICamera.hoveredObject = listener.gameObject;
			Vector3 point = UICamera.currentCamera.WorldToScreenPoint (listener.transform.position);
			Press (new Vector2 (point.x, point.y), listener);
			UICamera.hoveredObject = null;
			return true;
		}

		static void Press (Vector2 point, UIEventListener listener = null)
		{
			SetTouches (new Touch { position = point, phase = TouchPhase.Began });
			Frame ();
			SetTouches (new Touch { position = point, phase = TouchPhase.Ended });
			if (listener != null && listener.onClick != null) {
				listener.onClick (listener.gameObject);
			}
			Frame ();
			SetTouches ();
		}
	}
}
