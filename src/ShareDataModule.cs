/*
 * Persists whether the first share has happened, using a PlayerPrefs flag stored inverted: 0 means
 * not yet shared.
 */
using UnityEngine;

public class ShareDataModule : EventObserver, DataModule, Module
{
    public bool IsFirstShare
    {
        get
        {
            // A missing key defaults to 0, so it reads as the first share until false is set.
            return PlayerPrefs.GetInt("IsFirstShare", 0) == 0;
        }
        set
        {
            // The stored value is inverted: true writes 0 and false writes 1.
            PlayerPrefs.SetInt("IsFirstShare", value ? 0 : 1);
        }
    }

    public string GetName()
    {
        return DataNames.SHARE;
    }
    public void SubscribeEvents(EventSystem eventSystem)
    {
        
    }
    public void HandleEvent(EventObject eventObject)
    {
        int id = eventObject.m_eventId;
        switch (id)
        {
            default:
                break;
        }
    }
}
