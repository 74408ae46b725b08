/*
 * Shows a share card with the score copied from the report view, then captures a screenshot and,
 * through a coroutine, shares the image and closes itself. OnOpen starts the sequence: it reads
 * ReportViewModule's ScoreNumber text, so that view must already have been created, then labels
 * the card, calls CaptureScreenshot and launches Wait. Wait pauses one second, calls OnShareImage,
 * pauses one more second, then closes the view and destroys its own coroutine entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareViewModule : EventObserver, Module, ViewModule,ILanguage {
    private GameObject m_gameObject;
    private UILabel m_amazingLabel;
    private UILabel m_scoreLabel;
    private UILabel m_scoreNumberLabel;
    private UILabel m_challengeMeLabel;
    private ShareDataModule GetShareDataModule {
        get {
            return Singleton<DataModuleManager>.GetSingleton().GetDataModule<ShareDataModule>(DataNames.SHARE);
        }
    }

    public string GetName() {
        return ViewNames.SHARE;
    }

    public GameObject OnCreate() {
        m_gameObject = Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/ShareUI"));
        Dictionary<string, GameObject> pieces = ViewTools.collectAllGameObjects(m_gameObject);
        m_amazingLabel = pieces["amazingLabel"].GetComponent<UILabel>();
        m_scoreLabel = pieces["scoreLabel"].GetComponent<UILabel>();
        m_scoreNumberLabel = pieces["scoreNumberLabel"].GetComponent<UILabel>();
        m_challengeMeLabel = pieces["challengeLabel"].GetComponent<UILabel>();
        return m_gameObject;
    }

    public void OnOpen() {
        // Reading the label rather than GameDataModule gives the exact text last shown on the
        // report screen; a null ScoreNumber here throws NullReferenceException.
        string score = Singleton<ViewModuleManager>.GetSingleton().GetViewModule<ReportViewModule>(ViewNames.ReportViewModule).ScoreNumber.text;
        m_scoreNumberLabel.text = score;
        OnLanguageChange(Singleton<DataModuleManager>.GetSingleton().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
        ShareUtils.m_builder.CaptureScreenshot();
        // The one-second delay separates the screenshot request from OnShareImage, and registering
        // under SHAREVIEWMODULE lets Wait destroy the coroutine by that key.
        CoroutineManager.CreateCoroutine(CoroutineManagerType.SHAREVIEWMODULE,Wait(1.0f));

        // Marks that at least one share has happened: the first share is no longer pending.
        if (GetShareDataModule.IsFirstShare) {
            GetShareDataModule.IsFirstShare = false;
        }
       
    }

    public void OnClose() {
    }

    public void SubscribeEvents(EventSystem eventSystem) {
        eventSystem.SubscribeEvent(EventID.EVEN_CHANGE_LANGUAGE,this);
    }

    public void HandleEvent(EventObject eventObject) {
        if (m_gameObject == null) {
            return;
        }

        switch (eventObject.m_eventId) {
            case EventID.EVEN_CHANGE_LANGUAGE:
                LanguageType languageType =(LanguageType)eventObject.m_eventObject;
                OnLanguageChange(languageType);
                break;
        }
    }

    IEnumerator Wait(float time) {
        yield return new WaitForSeconds(time);
        ShareUtils.m_builder.OnShareImage();
        yield return new WaitForSeconds(1f);
       
        Singleton <ViewModuleManager>.GetSingleton().CloseView(ViewNames.SHARE);
        // Runs after CloseView, so the view stays open for about two seconds in all.
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.SHAREVIEWMODULE);
    }

    /// <summary>
    /// Only the fixed texts change; m_scoreNumberLabel keeps the score set in OnOpen.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType) {
        if (m_amazingLabel != null) {
            m_amazingLabel.text = LanguageManager.GetInfoByID(10);
        }

        if (m_scoreLabel != null) {
            m_scoreLabel.text = LanguageManager.GetInfoByID(11);
        }

        if (m_challengeMeLabel != null) {
            m_challengeMeLabel.text = LanguageManager.GetInfoByID(12);
        }
    }
}
