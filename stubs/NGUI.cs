// Stand-in for the NGUI UI kit: UILabel, UITweener with TweenAlpha and TweenPosition,
// UIEventListener, EventDelegate and UICamera. Only the members the game calls. Tweens keep
// their switch; EngineHost.Click plays a tap on a UI object.
using System.Linq;

public class UILabel : UnityEngine.Behaviour
{
	public string text = "";
}

/// <summary>Playing a tween switches it on; a switched-off tween's widget is not drawn.</summary>
public class UITweener : UnityEngine.Behaviour
{
	public void ResetToBeginning ()
	{
	}

	public void PlayForward ()
	{
		enabled = true;
	}

	public void PlayReverse ()
	{
		enabled = true;
	}
}

public class TweenAlpha : UITweener
{
}

public class TweenPosition : UITweener
{
}

public class UIEventListener : UnityEngine.Component
{
	public delegate void VoidDelegate (UnityEngine.GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get (UnityEngine.GameObject go)
	{
		return go.GetComponent<UIEventListener> () ?? go.AddComponent<UIEventListener> ();
	}
}

public class EventDelegate
{
	public delegate void Callback ();

	readonly Callback m_callback;

	public EventDelegate (Callback call)
	{
		m_callback = call;
	}

	public void Execute ()
	{
		m_callback ();
	}
}

public class UICamera : UnityEngine.Behaviour
{
	/// <summary>The UI object under the finger, else null.</summary>
	public static UnityEngine.GameObject hoveredObject;

	/// <summary>The UI camera: orthographic, one unit a pixel, centred on the screen.</summary>
	public static UnityEngine.Camera currentCamera {
		get {
			UnityEngine.Camera camera = FindObjectsOfType<UnityEngine.Camera> ().FirstOrDefault (c => c.gameObject.name == "UI Camera");
			if (camera == null) {
				camera = new UnityEngine.GameObject ("UI Camera").AddComponent<UnityEngine.Camera> ();
				camera.orthographic = true;
				camera.transform.localPosition = new UnityEngine.Vector3 (0, 0, -1000);
			}
			camera.orthographicSize = UnityEngine.Screen.height / 2f;
			return camera;
		}
	}
}
