using System.Collections.Generic;

public class EventObject
{
	public int m_eventId;
	public object m_eventObject;

	public EventObject (int eventId, object eventObject = null)
	{
		m_eventId = eventId;
		m_eventObject = eventObject;
	}
}

public interface EventObserver
{
	void HandleEvent (EventObject eventObject);
}

/// <summary>
/// Calls each subscriber of an event id at once, in the order they subscribed.
/// </summary>
public class EventSystem
{
	Dictionary<int, List<EventObserver>> m_observers = new Dictionary<int, List<EventObserver>> ();

	public void SubscribeEvent (int eventId, EventObserver observer)
	{
		List<EventObserver> list;
		if (!m_observers.TryGetValue (eventId, out list)) {
			list = new List<EventObserver> ();
			m_observers [eventId] = list;
		}
		list.Add (observer);
	}

	public void UnSubscribeEvent (int eventId, EventObserver observer)
	{
		List<EventObserver> list;
		if (m_observers.TryGetValue (eventId, out list)) {
			list.Remove (observer);
		}
	}

	public void DispatchEvent (EventObject eventObject)
	{
		List<EventObserver> list;
		if (!m_observers.TryGetValue (eventObject.m_eventId, out list)) {
			return;
		}
		// A copy, so a handler may subscribe or unsubscribe while the event goes round.
		foreach (EventObserver observer in list.ToArray ()) {
			observer.HandleEvent (eventObject);
		}
	}
}
