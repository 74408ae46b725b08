using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GeometryTests
{
	static Camera MakeCamera (Vector3 position, Vector3 euler)
	{
		Camera camera = new GameObject ("Camera").AddComponent<Camera> ();
		camera.transform.position = position;
		camera.transform.localRotation = Quaternion.Euler (euler.x, euler.y, euler.z);
		return camera;
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True (Vector3.Distance (expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}

	static Vector3 Centre {
		get { return new Vector3 (Screen.width / 2, Screen.height / 2, 0); }
	}

	[Fact]
	public void RaycastFindsTheColliderUnderThePointOnTheMasksLayersWithinTheDistance ()
	{
		EngineHost.Reset (Play.Prefs);
		// From (-10, 10, 0), pitched 45 degrees down and facing +x, the centre ray meets the box
		// at the origin more than 12 units away, so a limit of 5 misses it.
		Camera camera = MakeCamera (new Vector3 (-10, 10, 0), new Vector3 (45, 90, 0));
		GameObject box = new GameObject ("Box");
		box.layer = 8;
		box.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 2);

		Assert.Same (box, ExtensionOP.Raycast (camera, Centre, 1 << 8));
		RaycastHit hit;
		Assert.True (ExtensionOP.RaycastHit (camera, Centre, out hit, 1 << 8));
		Assert.Same (box.transform, hit.transform);
		Assert.Null (ExtensionOP.Raycast (camera, Centre, 1 << 9));
		Assert.Null (ExtensionOP.Raycast (camera, Centre, 1 << 8, 5));
		Assert.Null (ExtensionOP.Raycast (camera, new Vector3 (0, 0, 0), 1 << 8));
	}

	[Fact]
	public void ScreenAndWorldPositionsFollowAMovedAndTurnedCamera ()
	{
		EngineHost.Reset (Play.Prefs);
		// Looks along +x from x -10.
		Camera camera = MakeCamera (new Vector3 (-10, 0, 0), new Vector3 (0, 90, 0));
		// This is the screen height over 20·tan 30°, the height seen 10 units ahead through a
		// 60-degree vertical view: 1280 / 11.547 ≈ 110.85 pixels for a point one unit above the
		// line of sight.
		float halfHeight = Screen.height / (20 * Mathf.Sin (Mathf.PI / 6) / Mathf.Sin (Mathf.PI / 3));
		Near (new Vector3 (0, halfHeight, 0), ExtensionOP.PositionBy3DWorldPosition (camera, UICamera.currentCamera, new Vector3 (0, 1, 0)));
		Near (new Vector3 (200, 0, 0), ExtensionOP.PositionByScreenPoint (camera, Vector3.zero, Centre));

		// Pitched 45 degrees down and turned to +x: the centre of the screen meets the ground
		// at the reference's height.
		Camera tilted = MakeCamera (new Vector3 (-10, 10, 3), new Vector3 (45, 90, 0));
		// The ray drops 10 while moving 10 along x, from (-10, 10) to the ground at x 0, and keeps
		// z at 3.
		Near (new Vector3 (0, 0, 3), ExtensionOP.MathPositionByPoint (tilted, new Vector3 (5, 0, 5), Centre));

		// x and z are held inside the box of the two corners, given in either order, and y is
		// kept. So (-5, 3, 50) gets x -2 and z 10, and (1, 3, -50) keeps x 1 and gets z -10.
		Near (new Vector3 (-2, 3, 10), ExtensionOP.LimitCamera (new Vector3 (-5, 3, 50), new Vector3 (-2, 0, 10), new Vector3 (2, 0, -10)));
		Near (new Vector3 (1, 3, -10), ExtensionOP.LimitCamera (new Vector3 (1, 3, -50), new Vector3 (-2, 0, 10), new Vector3 (2, 0, -10)));
	}

	[Fact]
	public void ScreenWorldPointsAreTheBottomCornersThroughTheMainCamera ()
	{
		Play.Start ();
		Camera.main.orthographic = true;
		Camera.main.transform.position = new Vector3 (1, 2, -10);
		// The expectations assume a half height of 5 units, so the bottom edge is 2 - 5 = -3 and
		// the half width is 5 · 720 / 1280 = 2.8125.
		float halfWidth = 5f * Screen.width / Screen.height;
		Near (new Vector3 (1 - halfWidth, -3, -10), Play.Game.ScreenWorld_minPoint);
		Near (new Vector3 (1 + halfWidth, -3, -10), Play.Game.ScreenWorld_maxPoint);
	}

	[Fact]
	public void TouchesBecomeClicksDragsScrollsOrNguiPresses ()
	{
		EngineHost.Reset (Play.Prefs);
		List<string> events = new List<string> ();
		OpEventListen listen = ExtensionOP.CreateOPEventListen ();
		listen.m_onClickStart = p => events.Add ("start " + p.x);
		listen.m_onClick = p => events.Add ("click " + p.x);
		listen.m_onDragStart = p => events.Add ("dragstart " + p.x);
		listen.m_onDrag = p => events.Add ("drag " + p.x);
		listen.m_onDragEnd = p => events.Add ("dragend " + p.x);
		listen.m_onScroll = (d, p) => events.Add ("scroll " + d.ToString ("0.00") + " " + p.x);
		listen.m_onClickNGUI = p => events.Add ("ngui " + p.x);

		EngineHost.Tap (10, 20);
		Assert.Equal (new[] { "start 10", "click 10" }, events);

		events.Clear ();
		// Began gives only start. The first Moved both starts the drag and reports it, and Ended
		// closes it at the last position.
		Touch (TouchPhase.Began, 10);
		Touch (TouchPhase.Moved, 30);
		Touch (TouchPhase.Moved, 50);
		Touch (TouchPhase.Ended, 50);
		Assert.Equal (new[] { "start 10", "dragstart 30", "drag 30", "drag 50", "dragend 50" }, events);

		events.Clear ();
		// The gap widens from 100 to 110 pixels, and the expected scroll is 0.10 at x 150, the
		// midpoint of the Began pair.
		Fingers (TouchPhase.Began, 100, 200);
		Fingers (TouchPhase.Moved, 90, 200);
		Assert.Equal (new[] { "scroll 0.10 150" }, events);

		events.Clear ();
		// Over a hovered UI object, both the Began and Ended frames become NGUI presses, with no
		// start or click.
		UICamera.hoveredObject = new GameObject ("Button");
		EngineHost.Tap (10, 20);
		Assert.Equal (new[] { "ngui 10", "ngui 10" }, events);
	}

	static void Touch (TouchPhase phase, float x)
	{
		EngineHost.SetTouches (new Touch { position = new Vector2 (x, 0), phase = phase });
		EngineHost.Frame ();
	}

	static void Fingers (TouchPhase phase, float x1, float x2)
	{
		EngineHost.SetTouches (new Touch { position = new Vector2 (x1, 0), phase = phase }, new Touch { position = new Vector2 (x2, 0), phase = phase });
		EngineHost.Frame ();
	}
}
