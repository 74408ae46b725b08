/*
 * Persists the first-login flag and the chosen language in PlayerPrefs, and updates the language
 * when an EVEN_CHANGE_LANGUAGE event arrives.
 */
using UnityEngine;

public class LanguageDataModule : EventObserver, DataModule, Module
{
    public bool IsFirstLogin
    {
        get
        {
            // With no stored key this defaults to 1, so a fresh install reads as a first login
            // until false is stored.
            return PlayerPrefs.GetInt("IsFirstLogin", 1) == 1;
        }
        set {
            PlayerPrefs.SetInt("IsFirstLogin", value ? 1 : 0);
        }
    }

    public string GetName()
    {
        return DataNames.LANGUAGE;
    }
    public void SubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.SubscribeEvent (EventID.EVEN_CHANGE_LANGUAGE, this);
    }
    public void HandleEvent(EventObject eventObject)
    {
        int id = eventObject.m_eventId;
        switch (id)
        {
            case EventID.EVEN_CHANGE_LANGUAGE://修改语言
                {
                    // The payload must be a boxed language type or int; any other type throws when
                    // unboxed.
                    CurrentLanguage = (LanguageType)eventObject.m_eventObject;
                }
                break;
        }
    }

    public LanguageType CurrentLanguage
    {
        // The enum is stored as its int value, and a missing key reads as the member whose value
        // is 0.
        get{ return (LanguageType)PlayerPrefs.GetInt("CurrentLanguage", 0); }
        set { PlayerPrefs.SetInt("CurrentLanguage", (int)value); }
    }
}
