/*
 * Shows the confirmation panel at the end of the tutorial, where the player either starts the real
 * game or repeats the tutorial. Labels are localized on each open, the two buttons are wired in
 * OnCreate, and the panel subscribes to no events. Starting the game clears and saves the guide
 * progress, broadcasts close-tutorial and then start-game, and closes both this panel and the
 * tutorial view.
 */
using System.Collections.Generic;
using UnityEngine;

internal class GuideConfirmViewModule : EventObserver, Module, ViewModule, ILanguage
{
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;

	private GameObject againLearnButton;
	private GameObject startGameButton;
	
	private UILabel titleLabel;
	private UILabel startLabel;
	private UILabel againLabel;

	public GuideConfirmViewModule()
    {
    }
	
	private LanguageDataModule GetLanguageDataModule
	{
		get
		{
			// Looked up on every access rather than cached.
			return Singleton<DataModuleManager>.GetSingleton().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE);
		}
	}

	public GameObject OnCreate()
    {
		this.m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/GuideConfirmUI"));
		m_gameobjectDic = ViewTools.collectAllGameObjects(this.m_gameobject);

		againLearnButton = m_gameobjectDic["againLearnButton"];
		startGameButton = m_gameobjectDic["startGameButton"];

		titleLabel = m_gameobjectDic["titleLabel"].GetComponent<UILabel>();
		startLabel = m_gameobjectDic["startLabel"].GetComponent<UILabel>();
		againLabel = m_gameobjectDic["againLabel"].GetComponent<UILabel>();
		ViewTools.subscribeButtonEvent(startGameButton, new EventDelegate(startGameButtonHandler));
		ViewTools.subscribeButtonEvent(againLearnButton, new EventDelegate(againLearnButtonHandler));
		return m_gameobject;
    }
	private GameDataModule GetGameDataModule()
	{
		return Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
	}
    public void OnOpen()
    {
		// Refreshes every label each time the panel opens, using the current language.
		OnLanguageChange(GetLanguageDataModule.CurrentLanguage);
	}

	public void OnClose()
	{
	}

	public string GetName()
	{
		return ViewNames.GuideConfirmViewModule;
	}

	public void SubscribeEvents(EventSystem eventSystem)
	{
	}

	public void HandleEvent(EventObject eventObject)
	{
	}

	private void startGameButtonHandler()
	{
		// The counter is cleared before saveGuide is called, so the save is made with it already
		// at zero.
		GetGameDataModule().Guide_HandleNum = 0;
		GetGameDataModule().saveGuide();
		// The close-tutorial event is dispatched before start-game, so subscribers such as
		// GameState receive the tutorial close before play begins.
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVEN_CLOSE_TUTORIAL, null));
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVENT_START_GAME, null));
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GuideConfirmViewModule);
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GuideViewModule);
	}

	private void againLearnButtonHandler()
	{
		// Only this panel closes and the tutorial view stays open for another run. The step
		// counter is cleared after the dispatch.
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVEN_AGAIN_LEARN, null));
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GuideConfirmViewModule);

		GetGameDataModule().Guide_HandleNum = 0;
	}
	
	public void OnLanguageChange(LanguageType languageType)
	{
		// Each label is checked for null, so a language change before OnCreate updates nothing
		// instead of throwing.
		if (titleLabel != null)
		{
			titleLabel.text = LanguageManager.GetInfoByID((int)LanguageID.LEARNED_CONFIRM_BUTTON);
		}
	
		if (startLabel != null)
		{
			startLabel.text = LanguageManager.GetInfoByID((int)LanguageID.START_GAME);
		}
	
		if (againLabel != null)
		{
			againLabel.text = LanguageManager.GetInfoByID((int)LanguageID.AGAIN_LEARN);
		}
	}
}
