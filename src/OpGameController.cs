/*
 * Creates its own input listener and turns each press start into a left or right direction event,
 * split at the screen's horizontal midpoint. The swipe handlers compare the pointer's x with the
 * stored drag start to choose a direction.
 */
using UnityEngine;

public class OpGameController
{
	public OpEventListen m_opListen;
	public string log = string.Empty;
	Vector3 m_lastPoint;
	bool m_dragStart;

	public OpGameController ()
	{
		
		// The listener is a new GameObject created here, and only the press-start callback is
		// attached to it.
		m_opListen = ExtensionOP.CreateOPEventListen ();
		m_opListen.m_onClickStart = OnClickStart;
	}

	public void OnClickStart (Vector3 point)
	{
		// Screen.width / 2 is integer division, e.g. a width of 1081 gives 540; a press exactly on
		// that x raises neither event.
		if (point.x < Screen.width / 2) {
			Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_LEFT_COLIDER, DirectionType.LEFT));
		}
		if (point.x > Screen.width / 2) {
			Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_RIGHT_COLIDER, DirectionType.RIGHT));
		}
	}

	void OnDragStart (Vector3 point)
	{
		m_lastPoint = point;
		m_dragStart = true;
	}

	void OnDragEnd (Vector3 point)
	{
		if (m_dragStart) {
			// Reads Input.mousePosition rather than the point argument; a zero difference raises
			// nothing.
			float dx = Input.mousePosition.x - m_lastPoint.x;
			if (dx > 0) {
				Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_RIGHT_COLIDER, DirectionType.RIGHT));
			}
			if (dx < 0) {
				Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_LEFT_COLIDER, DirectionType.LEFT));
			}
		}
	}

	void OnDrag (Vector3 point)
	{
		if (m_dragStart) {
			float dx = Input.mousePosition.x - m_lastPoint.x;
			if (dx > 0) {
				// The flag is cleared before dispatch, so only the first horizontal movement after
				// a drag start raises an event.
				m_dragStart = false;
				Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_RIGHT_COLIDER, DirectionType.RIGHT));
			}

			if (dx < 0) {
				m_dragStart = false;
				Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_CLICK_LEFT_COLIDER, DirectionType.LEFT));
			}
		}
	}
}
