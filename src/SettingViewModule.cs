/*
 * Builds the settings screen, where music on/off and one of eleven languages are chosen. Each
 * option is kept as a SettingButton of button, label and marker sprite in a dictionary keyed by
 * its value. Clicks never change the screen directly: they dispatch EVEN_CHANGE_LANGUAGE or
 * ON_MUSIC through the EventSystem, and this module, subscribed to both, redraws in HandleEvent,
 * so state changed elsewhere reaches it the same way. OnOpen seeds the markers from
 * LanguageDataModule and AudioDataModule, relabels the texts and replays the two panel tweens.
 * OnCreate must run before the other members, since it fills the UI fields and dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingViewModule : EventObserver, Module, ViewModule, ILanguage {
    /// <summary>
    /// Groups the three prefab children of one option. Only m_sprite is toggled, marking the
    /// selected option, and m_label is read for its UILabel.
    /// </summary>
    public class SettingButton {
        public GameObject m_button;
        public GameObject m_label;
        public GameObject m_sprite;
    }

    private GameObject m_gameObject;
    /// <summary>
    /// Holds the QuitBack and CloseButton tweeners added in OnCreate, replayed together by
    /// PlayTween.
    /// </summary>
    private List<UITweener> m_uitweens = new List<UITweener>();
    private UILabel m_musicLabel;
    private UILabel m_languageLabel;
    private GameObject m_closeButton;
    /// <summary>
    /// Both dictionaries are filled with Add in OnCreate, so a second OnCreate on the same instance
    /// would throw ArgumentException for a duplicate key.
    /// </summary>
    Dictionary<bool, SettingButton> m_musicButtons = new Dictionary<bool, SettingButton>();
    Dictionary<LanguageType, SettingButton> m_languageButtons = new Dictionary<LanguageType, SettingButton>();


    private LanguageDataModule GetLanguageDataModule
    {
        get {
            return Singleton<DataModuleManager>.GetSingleton()
                .GetDataModule<LanguageDataModule>(DataNames.LANGUAGE);
        }
    }

    private AudioDataModule GetAudioDataModule
    {
        get {
            return Singleton<DataModuleManager>.GetSingleton().GetDataModule<AudioDataModule>(DataNames.AUDIO);
        }
    }

    public string GetName() {
        return ViewNames.SETTING;
    }

    public GameObject OnCreate() {
        m_gameObject = Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/settingUI"));

        Dictionary<string, GameObject> pieces = ViewTools.collectAllGameObjects(m_gameObject);

        // The true entry is the on option and false the off option, matching the bool carried by
        // ON_MUSIC and AudioDataModule.IsAudioOpen.
        m_musicButtons.Add(true,new SettingButton(){m_button = pieces["openMusic"],m_label = pieces["openMusicLabel"],m_sprite = pieces["openMusicSprite"]});
        m_musicButtons.Add(false,new SettingButton(){m_button = pieces["closeMusic"],m_label = pieces["closeMusicLabel"],m_sprite = pieces["closeMusicSprite"]});
        ViewTools.subscribeButtonEvent(m_musicButtons[true].m_button,new EventDelegate(OnClickOpenMusic));
        ViewTools.subscribeButtonEvent(m_musicButtons[false].m_button,new EventDelegate(OnClickCloseMusic));
        
       // Each LanguageType key needs prefab children under the names read here, and the key set
       // decides which markers RefreshLanguageButtons can light.
       m_languageButtons.Add(LanguageType.ENGLISH,new SettingButton(){m_button = pieces["english"],m_label = pieces["englishLabel"],m_sprite = pieces["englishSprite"]});
       m_languageButtons.Add(LanguageType.ITALIAN,new SettingButton(){m_button = pieces["Italian"],m_label = pieces["ItalianLabel"],m_sprite = pieces["ItalianSprite"]});
       m_languageButtons.Add(LanguageType.SPANISH,new SettingButton(){m_button = pieces["Spanish"],m_label = pieces["SpanishLabel"],m_sprite = pieces["SpanishSprite"]});
       m_languageButtons.Add(LanguageType.TURKISH,new SettingButton(){m_button = pieces["Turkish"],m_label = pieces["TurkishLabel"],m_sprite = pieces["TurkishSprite"]});
       m_languageButtons.Add(LanguageType.THAI,new SettingButton(){m_button = pieces["Thai"],m_label = pieces["ThaiLabel"],m_sprite = pieces["ThaiSprite"]});
       m_languageButtons.Add(LanguageType.INDIA,new SettingButton(){m_button = pieces["India"],m_label = pieces["IndiaLabel"],m_sprite = pieces["IndiaSprite"]});
       m_languageButtons.Add(LanguageType.PORTUGUESE,new SettingButton(){m_button = pieces["Portuguese"],m_label = pieces["PortugueseLabel"],m_sprite = pieces["PortugueseSprite"]});
       m_languageButtons.Add(LanguageType.GERMAN,new SettingButton(){m_button = pieces["German"],m_label = pieces["GermanLabel"],m_sprite = pieces["GermanSprite"]});
       m_languageButtons.Add(LanguageType.RUSSIAN,new SettingButton(){m_button = pieces["Russian"],m_label = pieces["RussianLabel"],m_sprite = pieces["RussianSprite"]});
       m_languageButtons.Add(LanguageType.JAPANESE,new SettingButton(){m_button = pieces["Japanese"],m_label = pieces["JapaneseLabel"],m_sprite = pieces["JapaneseSprite"]});
       m_languageButtons.Add(LanguageType.KOREAN,new SettingButton(){m_button = pieces["Korean"],m_label = pieces["KoreanLabel"],m_sprite = pieces["KoreanSprite"]});
      
       // Every language gets its own parameterless handler, because each EventDelegate here is
       // built from a method taking no arguments.
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.ENGLISH].m_button,new EventDelegate(OnClickEnglish));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.ITALIAN].m_button,new EventDelegate(OnClickItalian));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.SPANISH].m_button,new EventDelegate(OnClickSpanish));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.TURKISH].m_button,new EventDelegate(OnClickTurkish));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.THAI].m_button,new EventDelegate(OnClickThai));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.INDIA].m_button,new EventDelegate(OnClickIndia));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.PORTUGUESE].m_button,new EventDelegate(OnClickPortuguese));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.GERMAN].m_button,new EventDelegate(OnClickGerman));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.RUSSIAN].m_button,new EventDelegate(OnClickRussian));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.JAPANESE].m_button,new EventDelegate(OnClickJapanese));
       ViewTools.subscribeButtonEvent(m_languageButtons[LanguageType.KOREAN].m_button,new EventDelegate(OnClickKorean));

        m_musicLabel = pieces["musicLabel"].GetComponent<UILabel>();

        m_languageLabel = pieces["languageLabel"].GetComponent<UILabel>();

        m_closeButton = pieces["CloseButton"];
        ViewTools.subscribeButtonEvent(m_closeButton,new EventDelegate(OnClickCloseButton));

        // Only these two tweeners are replayed on open; any others in the prefab keep their own
        // state.
        m_uitweens.Add(pieces["QuitBack"].GetComponent<UITweener>());
        m_uitweens.Add(pieces["CloseButton"].GetComponent<UITweener>());

        return m_gameObject;
    }

    public void OnOpen() {
        // Markers are set before texts, and both use the current language, so the screen matches
        // state that may have changed while it was closed.
        RefreshLanguageButtons(GetLanguageDataModule.CurrentLanguage);
        OnLanguageChange(GetLanguageDataModule.CurrentLanguage);
        RefreshMusic(GetAudioDataModule.IsAudioOpen);
        PlayTween(true);
    }

    /// <summary>
    /// Each tweener is reset before it plays, so repeated opens replay the animation in full rather
    /// than continuing from where it stopped.
    /// </summary>
    void PlayTween(bool playForward) {
        for (int i = 0; i < m_uitweens.Count; i++) {
            m_uitweens[i].ResetToBeginning();
            if (playForward) {
                m_uitweens[i].PlayForward();
            }
            else {
                m_uitweens[i].PlayReverse();
            }
        }
    }

    #region Close

    /// <summary>
    /// Nothing is undone here: tweeners, markers and dictionaries stay as they are until the next
    /// OnOpen.
    /// </summary>
    public void OnClose() { }

    #endregion

    public void SubscribeEvents(EventSystem eventSystem) {
        eventSystem.SubscribeEvent(EventID.EVEN_CHANGE_LANGUAGE,this);
        eventSystem.SubscribeEvent(EventID.ON_MUSIC,this);
    }

    public void HandleEvent(EventObject eventObject) {
        // Both events can fire before OnCreate. Until the view exists they are ignored, and OnOpen
        // resyncs from the data modules later.
        if (m_gameObject == null) {
            return;
        }

        switch (eventObject.m_eventId) {
            case EventID.EVEN_CHANGE_LANGUAGE:
                LanguageType languageType = (LanguageType) eventObject.m_eventObject;
                RefreshLanguageButtons(languageType);
                OnLanguageChange(languageType);
                break;
            case EventID.ON_MUSIC:
                // The payload must be a boxed bool. True sets the global AudioListener volume to 1
                // and false to 0, muting all game audio, and then the markers follow.
                bool isOpen = (bool) eventObject.m_eventObject;
                AudioListener.volume = isOpen ? 1 : 0;
                RefreshMusic(isOpen);
                break;
        }
    }

    /// <summary>
    /// Lights exactly the marker whose key equals languageType and hides the rest. For example,
    /// with KOREAN only KoreanSprite stays active, and a value that is not a key leaves every
    /// marker hidden.
    /// </summary>
    private void RefreshLanguageButtons(LanguageType languageType) {
        foreach (var languageButton in m_languageButtons) {
            if (languageButton.Key == languageType)
            {
                languageButton.Value.m_sprite.SetActive(true);
            }
            else {
                languageButton.Value.m_sprite.SetActive(false);
            }
        } 
    }

    /// <summary>
    /// Sends the choice to every subscriber, including this module, whose HandleEvent then updates
    /// the markers and texts.
    /// </summary>
    private void OnLanguageEvent(LanguageType languageType) {
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVEN_CHANGE_LANGUAGE, languageType));
    }
    /// <summary>
    /// Both keys exist, so exactly one of openMusicSprite and closeMusicSprite is active
    /// afterwards.
    /// </summary>
    private void RefreshMusic(bool isOpen) {
        foreach (var musicButton in m_musicButtons) {
            if (musicButton.Key == isOpen)
            {
                musicButton.Value.m_sprite.SetActive(true);
            }
            else {
                musicButton.Value.m_sprite.SetActive(false);
            }
        } 
    }

    private void OnMusicEvent(bool isOpen) {
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.ON_MUSIC,isOpen));
    }
    /// <summary>
    /// The event is dispatched before the click sound is requested. If HandleEvent runs during the
    /// dispatch, the volume is already 1 here and the sound is heard, while the same order in
    /// OnClickCloseMusic sets it to 0 first.
    /// </summary>
    private void OnClickOpenMusic() {
        OnMusicEvent(true);
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
    }

    private void OnClickCloseMusic() {
        OnMusicEvent(false);
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
    }

    /// <summary>
    /// The language handlers all follow one pattern: click sound first, then the language event.
    /// </summary>
    private void OnClickEnglish() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.ENGLISH);
    }

    private void OnClickItalian() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.ITALIAN);
    }

    private void OnClickSpanish() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.SPANISH);
    }

    private void OnClickTurkish() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.TURKISH);
    }
    
    private void OnClickThai() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.THAI);
    }
    private void OnClickIndia() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.INDIA);
    }
    private void OnClickPortuguese() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.PORTUGUESE);
    }

    private void OnClickGerman() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.GERMAN);
    }

    private void OnClickRussian() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.RUSSIAN);
    }
    private void OnClickJapanese() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.JAPANESE);
    }

    private void OnClickKorean() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        OnLanguageEvent(LanguageType.KOREAN);
    }

    /// <summary>
    /// Closes by the SETTING name from ViewNames, the same key GetName returns.
    /// </summary>
    private void OnClickCloseButton() {
        AudioPlayer.Builder().PlayAudio("Pack/Music/Button");
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.SETTING);
    }
    
    /// <summary>
    /// The four setters each write one fixed text ID from LanguageManager. They need OnCreate to
    /// have assigned the labels and dictionary entries.
    /// </summary>
    private void SetMusicLabel() {
        m_musicLabel.text = LanguageManager.GetInfoByID(1);
    }

    private void SetLanguageLabel() {
        m_languageLabel.text = LanguageManager.GetInfoByID(2);
    }

    private void SetOpenMusicLabel() {
        m_musicButtons[true].m_label.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(3);
    }

    private void SetCloseMusicLabel() {
        m_musicButtons[false].m_label.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(4);
    }

    /// <summary>
    /// The parameter is not read: LanguageManager is queried for IDs 1 to 4, and the language
    /// buttons' own labels are not rewritten.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType) {
        SetMusicLabel();
        SetLanguageLabel();
        SetOpenMusicLabel();
        SetCloseMusicLabel();
    }
}
