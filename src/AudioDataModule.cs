using UnityEngine;

/// <summary>
/// The music switch, kept in prefs; on until the player switches it off.
/// </summary>
public class AudioDataModule : EventObserver, DataModule, Module
{
	public bool IsAudioOpen {
		get { return PlayerPrefs.GetInt ("IsAudioOpen", 1) == 1; }
		set { PlayerPrefs.SetInt ("IsAudioOpen", value ? 1 : 0); }
	}

	public string GetName ()
	{
		return DataNames.AUDIO;
	}

	public void SubscribeEvents (EventSystem eventSystem)
	{
		eventSystem.SubscribeEvent (EventID.ON_MUSIC, this);
	}

	public void HandleEvent (EventObject eventObject)
	{
		switch (eventObject.m_eventId) {
		case EventID.ON_MUSIC:
			IsAudioOpen = (bool)eventObject.m_eventObject;
			break;
		}
	}
}
