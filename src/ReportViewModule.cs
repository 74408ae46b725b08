/*
 * Builds and drives the score screen. OnCreate instantiates the ReportUI prefab, looks up its
 * named children and wires four click handlers. OnOpen fills the score, best score and
 * remaining-ball labels each time the view is shown, and the bool from
 * GameDataModule.SaveEndDistance picks which score label, heading and effect appear. Language and
 * remaining-ball events relabel the view once it exists. The video icon runs an ad through
 * UnityAdsHelper whose finish callback passes m_addBalls to SetRemainBalls.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReportViewModule : EventObserver, Module, ViewModule,ILanguage {
    private GameObject m_gameobject;
    private Dictionary<string,GameObject> m_gameobjectDic;

    private GameObject RestartButton; //重新开始按钮

    public UILabel ScoreNumber; //得分数值
    public UILabel ScoreNumber2; //得分数值

    private UILabel BestNumber; //最高分数值
    private UILabel m_newBest;
    private UILabel m_bestLabel;
    private UILabel m_scoreLabel;

    private GameObject HomeButton; //回家按钮
    private GameObject m_shareButton;
    private UITweener[] tweenerList;
    private GameObject Effect_lihua;
    public GameObject VideoSprite;
    public UILabel VideoLabel; //看视频获得额外球
    private UILabel Remain;
    private UILabel RemainLabel;

    public GameObject OnCreate() {
        m_gameobject =
            Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/ReportUI"));
        // Every key read below must name a child in the prefab, since the dictionary indexer
        // throws KeyNotFoundException for a missing one.
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        m_shareButton = m_gameobjectDic["ShareButton"];
        RestartButton = m_gameobjectDic["RestartButton"];
        ScoreNumber = m_gameobjectDic["ScoreNumber"].GetComponent<UILabel>();
        ScoreNumber2 = m_gameobjectDic["ScoreNumber2"].GetComponent<UILabel>();
        BestNumber = m_gameobjectDic["BestNumber"].GetComponent<UILabel>();
        m_newBest = m_gameobjectDic["NewBest"].GetComponent<UILabel>();
        m_scoreLabel= m_gameobjectDic["Score"].GetComponent<UILabel>();
        m_bestLabel= m_gameobjectDic["Best"].GetComponent<UILabel>();
        HomeButton = m_gameobjectDic["HomeButton"];
        Effect_lihua= m_gameobjectDic["Effect_lihua"];
        // Collected once here. With Unity's default arguments only tweeners on objects active at
        // this moment are returned, and OnOpen replays exactly this list.
        tweenerList = m_gameobject.GetComponentsInChildren<UITweener>();
        VideoSprite = m_gameobjectDic["VideoIconSprite"];
        VideoLabel = m_gameobjectDic["VideoLabel"].GetComponent<UILabel>();
        Remain = m_gameobjectDic["Remain"].GetComponent<UILabel>();
        RemainLabel = m_gameobjectDic["RemainLabel"].GetComponent<UILabel>();

        UIEventListener.Get(RestartButton).onClick = RestartButtonHandler;
        UIEventListener.Get(HomeButton).onClick = HomeButtonHandler;
        UIEventListener.Get(m_shareButton).onClick = OnClickShareButton;
        UIEventListener.Get(VideoSprite).onClick = OnVideoSprite;
        return m_gameobject;
    }

    private GameDataModule GetGameDataModule() {
        return Singleton<DataModuleManager>.GetSingleton()
            .GetDataModule<GameDataModule>(DataNames.GameDataModule);
    }

    private LanguageDataModule GetLanguageDataModule
    {
        get {
            return Singleton<DataModuleManager>.GetSingleton()
                .GetDataModule<LanguageDataModule>(DataNames.LANGUAGE);
        }
    }

    public void OnOpen() {
       
       // SaveEndDistance runs once per open and its result drives every show/hide below. For
       // example, true shows ScoreNumber, NewBest and Effect_lihua and hides ScoreNumber2 and the
       // Score label, while false does the reverse and plays the Score label's tween.
       bool isNew = GetGameDataModule().SaveEndDistance();
       ScoreNumber.gameObject.SetActive(isNew);
       ScoreNumber2.gameObject.SetActive(!isNew);
       // Both score labels receive the same Distance text, so whichever is visible is current, and
       // ShareViewModule can read ScoreNumber even while it is hidden.
       ScoreNumber.text = GetGameDataModule().Distance.ToString();
       ScoreNumber2.text = GetGameDataModule().Distance.ToString();
       BestNumber.text = GetGameDataModule().getHistoryDistance().ToString();
       m_newBest.gameObject.SetActive(isNew);
       m_scoreLabel.gameObject.SetActive(!isNew);
        if (isNew) {
           
            ParticleSystemTool.Play(Effect_lihua);
            //播放音效
            AudioPlayer.Builder().PlayAudio("Pack/Music/cheer");
        }else {
            Effect_lihua.SetActive(false);
        }
       // This is true exactly when isNew is false. The label must carry a TweenPosition, and
       // resetting before PlayForward replays the motion on every open.
       if (m_scoreLabel.gameObject.activeSelf)
       {
           TweenPosition tweenPosition = m_scoreLabel.GetComponent<TweenPosition>();
           tweenPosition.ResetToBeginning();
           tweenPosition.PlayForward();
          
       }
       // OnLanguageChange also fills RemainLabel, so opening shows the current ball count without
       // waiting for an update event.
       OnLanguageChange(GetLanguageDataModule.CurrentLanguage);
       
        foreach (var uiTweener in tweenerList) {
            uiTweener.ResetToBeginning();
            uiTweener.PlayForward();
        }
        admobdemo.m_builder.ShowRelativeBanner();
        
        Debug.Log("open report");
    }

    public void OnClose() {
        // Counterpart of the ShowRelativeBanner call in OnOpen.
        admobdemo.m_builder.RemoveBanner();
    }

    public string GetName() {
        return ViewNames.ReportViewModule;
    }

    public void SubscribeEvents(EventSystem eventSystem) {
        eventSystem.SubscribeEvent(EventID.EVEN_CHANGE_LANGUAGE, this);
        
        //订阅 剩余球数更新事件
        eventSystem.SubscribeEvent(EventID.EVEN_UPDATE_REMAINBALLS, this);
    }

    public void HandleEvent(EventObject eventObject) {
        // Events can be dispatched before OnCreate has run; until then every UI field is null, so
        // they are ignored.
        if (m_gameobject == null) {
            return;
        }

        switch (eventObject.m_eventId) {
            case EventID.EVEN_CHANGE_LANGUAGE:
                // The payload is unboxed directly, so a language event must carry a LanguageType
                // value or this cast throws.
                LanguageType languageType = (LanguageType) eventObject.m_eventObject;
                OnLanguageChange(languageType);
                break;
            
            //得到事件通知
         
            case EventID.EVEN_UPDATE_REMAINBALLS:
                if(RemainLabel!=null){
                    RemainLabel.text = GetGameDataModule().GetRemainBalls().ToString();
                }
                break;    
            default:
                break;
        }
    }

    private void RestartButtonHandler(GameObject obj) {
        //检查剩余球数是否足够
        if (GetGameDataModule().GetRemainBalls() ==0) {
            // With no balls left the click does nothing, not even the button sound, and the view
            // stays open.
            return;
        }
        // The two events go out in this order, and only then is the report view closed and the
        // sound played.
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.REMOVE_POTIONS));

        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVENT_START_GAME));

        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.ReportViewModule);
        //播放音效
        AudioPlayer.Builder().PlayAudio("Pack/Music/button");

    }

    private void HomeButtonHandler(GameObject obj) {
        //播放音效
        AudioPlayer.Builder().PlayAudio("Pack/Music/button");
        
        // Here the main view opens before this one closes, and REMOVE_POTIONS is sent last, unlike
        // the restart path where it comes first.
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.MainViewModule);
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.ReportViewModule);
        //播放砖块消除动画
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.REMOVE_POTIONS));
    }

    private void OnClickShareButton(GameObject obj) {
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.SHARE);
    }

    private void OnVideoSprite(GameObject obj) {
        showAdmob();
       
    }

 

    private void showAdmob() {
        
        // All three guards must pass (supported, initialized, not already showing); otherwise the
        // click is dropped without feedback.
        if (!UnityAdsHelper.isSupported) {
           
            return;
        }
        
        if (!UnityAdsHelper.isInitialized) {
           
            return;
        }

        if (UnityAdsHelper.isShowing) {
            
            return;
        }
        // ShowAdFinish is the callback, so this file changes the ball count only when the helper
        // invokes it.
        UnityAdsHelper.ShowAd(null,ShowAdFinish);
    }

    private void ShowAdFinish() {
       
        GetGameDataModule().SetRemainBalls(GameDataModule.m_addBalls);
        
    }

    /// <summary>
    /// Each label is null-checked, so calling this before OnCreate is harmless; the first three
    /// texts use plain IDs and the last two LanguageID values.
    /// </summary>
    public void OnLanguageChange(LanguageType languageType) {
        if (m_newBest != null) {
            m_newBest.text = LanguageManager.GetInfoByID(7);
        }

        if (m_scoreLabel != null) {
            m_scoreLabel.text = LanguageManager.GetInfoByID(8);
        }

        if (m_bestLabel != null) {
            m_bestLabel.text = LanguageManager.GetInfoByID(9);
        }

        if (Remain != null) {
            Remain.text = LanguageManager.GetInfoByID((int)LanguageID.Remain);
        }

        if (RemainLabel != null) {
            RemainLabel.text = GetGameDataModule().GetRemainBalls().ToString();
        }

        if (VideoLabel != null) {
            VideoLabel.text = LanguageManager.GetInfoByID((int)LanguageID.Video);
        }
    }

 
}
