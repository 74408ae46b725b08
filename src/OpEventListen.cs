/*
 * Turns raw touch input into click, drag and pinch-scroll callbacks for whatever code assigns the
 * public delegates. Start installs the touch handler, and LateUpdate runs it each frame while
 * IsListen is true. Two touches drive scroll through the relative change in finger spacing. One
 * touch goes through ClickStart, then either DragStart, Drag and DragEnd once it moves, or Click
 * on release. Presses over NGUI objects are rerouted to the NGUI callback.
 */
using UnityEngine;

public class OpEventListen : MonoBehaviour
{
	/// <summary>
	/// The per-frame handler is set in Start, before the first LateUpdate calls it.
	/// </summary>
	private onUpdate m_update;
	public onUpdate m_drawGizmos;
	public VoidVector3 m_onClick;
	public VoidVector3 m_onClickStart;
	public VoidVector3 m_onClickNGUI;
	public VoidVector3 m_onDragStart;
	public VoidVector3 m_onDrag;
	public VoidVector3 m_onDragEnd;
	public VoidFloatVector3 m_onScroll;
	/// <summary>
	/// Set once a single-touch or mouse gesture has moved; it decides whether release is reported
	/// as a click or as a drag end, and is reset on every release.
	/// </summary>
	private bool isDrag;
	/// <summary>
	/// For a pinch, this is the fractional change in finger spacing since the last move; for the
	/// mouse, it is the scroll wheel axis.
	/// </summary>
	private float m_delta;//缩放偏移
	//触摸选项
	private float m_touchDistance;//触摸两点距离
	private float m_currentDistance;//当前触摸两点距离
	private Vector2 m_touchFirstPoint;//触摸第一点
	private Vector2 m_touchSecondPoint;//触摸第二点
	private Vector2 m_touchsTwoCenterPoint;//触摸两点中心点
	private Vector2 m_touchsTwoCenterPosition;//触摸两点中心位置

	public bool IsListen {
		get{ return m_isListen; }
		set{ m_isListen = value; }
	}

	/// <summary>
	/// Defaults to true, so listening starts without setup; setting it false skips all input
	/// handling in LateUpdate.
	/// </summary>
	private bool m_isListen = true;
	void Start ()
	{
		m_update = OnPhone;
	}

	void LateUpdate ()
	{
		if (IsListen == false) {
			return;
		}
		m_update ();
	}

	#region  监听移动端

	void OnPhone ()
	{
		if (Input.touchCount >= 2) {
			// When either finger lands, the baseline spacing and center are taken; the center is
			// not updated while moving, so scroll always reports the point where the pinch began.
			if (Input.GetTouch (1).phase == TouchPhase.Began || Input.GetTouch (0).phase == TouchPhase.Began) {
				m_touchFirstPoint = Input.GetTouch (0).position;
				m_touchSecondPoint = Input.GetTouch (1).position;
				m_touchsTwoCenterPoint = (m_touchFirstPoint + m_touchSecondPoint) / 2;
				m_touchDistance = Vector2.Distance (m_touchFirstPoint, m_touchSecondPoint);
			}
			if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved) {
				m_touchFirstPoint = Input.GetTouch (0).position;
				m_touchSecondPoint = Input.GetTouch (1).position;
				m_currentDistance = Vector2.Distance (m_touchFirstPoint, m_touchSecondPoint);
				// The change is measured against the previous frame's spacing, e.g. spacing 100
				// growing to 110 gives 0.1; the baseline then becomes 110, so each frame reports
				// only its own step.
				m_delta = (m_currentDistance - m_touchDistance) / m_touchDistance;
				m_touchDistance = m_currentDistance;

				Scroll (m_delta, m_touchsTwoCenterPoint);
			}
		} else if (Input.touchCount == 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				ClickStart (Input.GetTouch (0).position);
			}
			// The first movement fires DragStart once before Drag; later movements fire only Drag.
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				if (isDrag == false) {
					DragStart (Input.GetTouch (0).position);
					isDrag = true;
				}
				Drag (Input.GetTouch (0).position);
			}
			// Canceled is treated like Ended, so an interrupted touch still finishes as a click or
			// a drag end.
			if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {
				if (isDrag == false) {
					Click (Input.GetTouch (0).position);
				} else {
					DragEnd (Input.GetTouch (0).position);
				}
				isDrag = false;
			}
		}
	}

	#endregion


	/// <summary>
	/// The sentinel (-1,-1) means no press is in progress; a held button counts as dragging only
	/// once the pointer leaves the press point.
	/// </summary>
	private Vector3 m_firstPoint = new Vector3 (-1, -1, 0);

	void OnWindow ()
	{
		if (Input.GetKeyDown (KeyCode.A)) {
			Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_LEFT_COLIDER, DirectionType.LEFT));
		}

		if (Input.GetKeyDown (KeyCode.D)) {
			Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_RIGHT_COLIDER, DirectionType.RIGHT));
		}

		if (Input.GetMouseButtonDown (0)) {
			isDrag = false;
			if (isDrag == false) {
				m_firstPoint = Input.mousePosition;
				ClickStart (Input.mousePosition);
			}
		}

		if (Input.GetMouseButton (0) && m_firstPoint != Input.mousePosition) {
			if (isDrag == false) {
				DragStart (Input.mousePosition);
				isDrag = true;
			}
			Drag (Input.mousePosition);
		}

		if (Input.GetMouseButtonUp (0)) {
			if (isDrag == false) {
				Click (Input.mousePosition);
			} else {
				DragEnd (Input.mousePosition);
			}
			isDrag = false;
			m_firstPoint = new Vector3 (-1, -1, 0);

		}
		// Scroll is raised only on frames with nonzero wheel input.
		m_delta = Input.GetAxis ("Mouse ScrollWheel");
		if (m_delta != 0) {
			Scroll (m_delta, Input.mousePosition);
		}
	}

	void OnDrawGizmos ()
	{
		if (m_drawGizmos != null) {
			m_drawGizmos ();
		}
			
	}

	void ClickStart (Vector3 point)
	{
		// Any hovered NGUI object except the one named "UI Root" captures the press, which then
		// goes to m_onClickNGUI instead of m_onClickStart.
		if (UICamera.hoveredObject != null && UICamera.hoveredObject.name != "UI Root") {
			ClickNGUI (point);
			return;
		}
		if (m_onClickStart != null) {
			m_onClickStart (point);
		}
	}

	void Click (Vector3 point)
	{
		// As in ClickStart, a tap over the root still goes to the game.
		if (UICamera.hoveredObject != null && UICamera.hoveredObject.name != "UI Root") {
			ClickNGUI (point);
			return;
		}
		if (m_onClick != null) {
			m_onClick (point);
		}
	}

	void ClickNGUI (Vector3 point)
	{
		if (m_onClickNGUI != null) {
			m_onClickNGUI (point);
		}
	}

	void DragStart (Vector3 point)
	{
		if (m_onDragStart != null) {
			m_onDragStart (point);
		}
	}

	void Drag (Vector3 point)
	{
		if (m_onDrag != null) {
			m_onDrag (point);
		}
	}

	void DragEnd (Vector3 point)
	{
		if (m_onDragEnd != null) {
			m_onDragEnd (point);
		}
	}

	void Scroll (float delta, Vector3 point)
	{
		if (m_onScroll != null) {
			m_onScroll (delta, point);
		}
	}

	public void DestroyLocal ()
	{
		// Destroys the whole host GameObject, not just this component.
		Destroy (gameObject);
	}

	#region delegate

	public delegate void onUpdate ();

	public delegate void VoidVector3 (Vector3 point);

	public delegate void VoidFloatVector3 (float delta, Vector3 point);
	#endregion
}
