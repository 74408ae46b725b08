/*
 * Drives the main menu. It shows the localized play count, best score and remaining balls, opens
 * settings, plays a button sound and opens m_url for rating, and starts either the tutorial or the
 * game from the start sprite. A banner is shown while the menu is open. A rewarded video, played
 * when the ad helper is ready, resets the ball count, and the menu will not start play while the
 * count is zero. Labels are refreshed only on open, on a language change or on a remaining-balls
 * update event.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主界面视图模块
/// </summary>
internal class MainViewModule : EventObserver, Module, ViewModule, ILanguage
{
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;
	//评分按钮
	private GameObject m_assessBotton;
	//设置按钮
	private GameObject m_settingButton;
	//开始界面标签（显示：点击开始）
	private UILabel m_topToStartLabel;

	private GameObject StartSprite;

	private UILabel GamePlaysLabel;
	private UILabel BestScoreLabel;
	private UILabel RemainBallsLabel;

	public GameObject VideoSprite;
	public UILabel VideoLabel;

	private string m_url = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";

	public MainViewModule()
    {
    }

	private GameDataModule GetGameDataModule
	{
		get
		{
			return Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
		}
	}
	
	private LanguageDataModule GetLanguageDataModule
	{
		get
		{
			return Singleton<DataModuleManager>.GetSingleton().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE);
		}
	}

	public GameObject OnCreate()
    {
		m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/mainUI"));
		m_gameobjectDic = ViewTools.collectAllGameObjects(this.m_gameobject);
		
		m_assessBotton = m_gameobjectDic["AssessBotton"];
		m_settingButton = m_gameobjectDic["AudioBotton"];
		m_topToStartLabel = m_gameobjectDic["startlabel"].GetComponent<UILabel>();
		StartSprite = m_gameobjectDic["StartSprite"];
		GamePlaysLabel =	m_gameobjectDic["GamePlaysLabel"].GetComponent<UILabel>();
		BestScoreLabel =	m_gameobjectDic["BestScoreLabel"].GetComponent<UILabel>();
		RemainBallsLabel =	m_gameobjectDic["RemainBallsLabel"].GetComponent<UILabel>();

		VideoSprite = m_gameobjectDic["VideoSprite"];
		VideoLabel = m_gameobjectDic["VideoLabel"].GetComponent<UILabel>();

		UIEventListener.Get(m_assessBotton).onClick = OnClickAssessBotton;
		UIEventListener.Get(m_settingButton).onClick = OnClickSettingBotton;
		UIEventListener.Get(StartSprite).onClick = OnStartSprite;
		UIEventListener.Get(VideoSprite).onClick = OnVideoSprite;

		return m_gameobject;
    }

	public void OnOpen()
	{
		OnLanguageChange(GetLanguageDataModule.CurrentLanguage);
		// The banner shown here is removed again in OnClose, so it appears only while the menu is
		// open.
		admobdemo.m_builder.ShowRelativeBanner();
	}

	public void OnClose()
    {
		admobdemo.m_builder.RemoveBanner();
	}

	public string GetName()
    {
        return ViewNames.MainViewModule;
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.SubscribeEvent(EventID.EVEN_CHANGE_LANGUAGE, this);
        eventSystem.SubscribeEvent(EventID.EVEN_UPDATE_REMAINBALLS, this);
    }

    public void HandleEvent(EventObject eventObject)
    {
        if (this.m_gameobject == null)
        {
            return;
        }
		switch(eventObject.m_eventId)
		{
		case EventID.EVEN_CHANGE_LANGUAGE:
			LanguageType languageType = (LanguageType)eventObject.m_eventObject;
			OnLanguageChange(languageType);
				break;
		case EventID.EVEN_UPDATE_REMAINBALLS:
				if(RemainBallsLabel != null)
				{
					// With a count of 3, the text is the Remain string with "3" appended. Unlike
					// the play-count and best-score labels, no colon is inserted.
					RemainBallsLabel.text = LanguageManager.GetInfoByID((int)LanguageID.Remain) + GetGameDataModule.GetRemainBalls();
				}
				break;
		default:
			break;
		}
    }

	//评论按钮点击响应事件
	private void OnClickAssessBotton(GameObject obj)
	{
		AudioPlayer.Builder().PlayAudio("Pack/Music/button", 1);
		Application.OpenURL(m_url);
	}

	//音乐按钮点击响应事件
	private void OnClickSettingBotton(GameObject obj)
	{
		Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.SETTING);
		AudioPlayer.Builder().PlayAudio("Pack/Music/button", 1);
	}

	//点击开始按钮
	private void OnStartSprite(GameObject obj)
	{
		// A zero ball count blocks starting and leaves the menu open. Any nonzero count lets play
		// begin.
		if(GetGameDataModule.GetRemainBalls() == 0)
		{
			return;
		}
		

		// Guide players get EVENT_START_GUIDE and others EVENT_START_GAME, both of which GameState
		// forwards to its controller. The menu closes in either case.
		if(GetGameDataModule.IsGuide())
		{
			Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVENT_START_GUIDE, null));
		}
		else
		{
			Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVENT_START_GAME, null));
		}
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.MainViewModule);
	}

	private void OnVideoSprite(GameObject obj)
	{
		showAdmob();
	}

	private void showAdmob()
	{
		// The ad is shown only when it is supported, initialized and not already showing. A failed
		// check returns without any feedback.
		if (!UnityAdsHelper.isSupported)
		{
			return;
		}
		if (!UnityAdsHelper.isInitialized)
		{
			return;
		}
		if (UnityAdsHelper.isShowing)
		{
			return;
		}

		// ShowAdFinish is passed as the completion callback.
		UnityAdsHelper.ShowAd(null, ShowAdFinish);
	}
	private void ShowAdFinish()
	{
		// Passes m_addBalls to SetRemainBalls, the same allowance GameState grants on the first
		// play.
		GetGameDataModule.SetRemainBalls(GameDataModule.m_addBalls);
	}

	public void OnLanguageChange(LanguageType languageType)
	{
		if (m_topToStartLabel != null)
		{
			m_topToStartLabel.text = LanguageManager.GetInfoByID((int)LanguageID.TOP_START_LABEL);
		}
		if(GamePlaysLabel != null)
		{
			// Play count and best score are shown after a colon. Each label is null-checked, so a
			// language change before OnCreate changes nothing.
			GamePlaysLabel.text = LanguageManager.GetInfoByID((int)LanguageID.Game_游戏) + ":" + GetGameDataModule.GetPlayTimes();
		}
		if(BestScoreLabel != null)
		{
			BestScoreLabel.text = LanguageManager.GetInfoByID((int)LanguageID.BestScore) + ":" + GetGameDataModule.getHistoryDistance();
		}
		if(RemainBallsLabel != null)
		{
			RemainBallsLabel.text = LanguageManager.GetInfoByID((int)LanguageID.Remain) + GetGameDataModule.GetRemainBalls();
		}

		if(VideoLabel != null)
		{
			VideoLabel.text = LanguageManager.GetInfoByID((int)LanguageID.Video);
		}
	}
}
