/*
 * Runs the tutorial overlay. It animates a hand hint on the left or right side, shows a localized
 * success label when told to, switches to a learned panel at the end, and lets the player finish
 * the tutorial. m_directionType records the side last hinted by EVEN_SHOW_HAND, and both the tap
 * handlers and ShowSuccessLabel read it, so that event decides what later taps and success events
 * do. OnOpen resets the panels and disables every hint tween, so nothing plays until the first
 * hint.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guide视图模块
/// </summary>
internal class GuideViewModule : EventObserver, Module, ViewModule, ILanguage
{
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;

	private GameObject TutorialBack;
	private GameObject LearnedTutorialBack;
	private GameObject LearnedSprite;

	private GameObject m_left;
	private UILabel m_leftSuccessLabel;

	private GameObject m_right;
	private UILabel m_rightSuccessLabel;
	
	private GameObject LeftHand;
	private GameObject LeftHandEffectSprite;
	private GameObject LeftCircle;

	private GameObject RightHand;
	private GameObject RightHandEffectSprite;
	private GameObject RightCircle;

	private GameObject LeftBg;
	private GameObject RightBg;

	private GameObject rightColiderSprite;
	private GameObject leftColiderSprite;

	private GameObject PromptSprite;

	/// <summary>
	/// Side of the current hint. It holds the enum's default value until the first EVEN_SHOW_HAND
	/// arrives.
	/// </summary>
	private DirectionType m_directionType;


	public GuideViewModule()
    {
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
		this.m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/techUI"));
		this.m_gameobjectDic = ViewTools.collectAllGameObjects(this.m_gameobject);
		
		TutorialBack = m_gameobjectDic["TutorialBack"];
		LearnedTutorialBack = m_gameobjectDic["LearnedTutorialBack"];

		m_left = m_gameobjectDic["left"];
		m_leftSuccessLabel = m_gameobjectDic["leftSuccessLabel"].GetComponent<UILabel>();

		m_right = m_gameobjectDic["right"];
		m_rightSuccessLabel = m_gameobjectDic["rightSuccessLabel"].GetComponent<UILabel>();

		LeftHand = m_gameobjectDic["LeftHand"];
		LeftHandEffectSprite = m_gameobjectDic["LeftHandEffectSprite"];
		LeftCircle = m_gameobjectDic["LeftCircle"];

		RightHand = m_gameobjectDic["RightHand"];
		RightHandEffectSprite = m_gameobjectDic["RightHandEffectSprite"];
		RightCircle = m_gameobjectDic["RightCircle"];

		LeftBg = m_gameobjectDic["LeftBg"];
		RightBg = m_gameobjectDic["RightBg"];
		LearnedSprite = m_gameobjectDic["LearnedSprite"];

		rightColiderSprite = m_gameobjectDic["rightColiderSprite"];
		leftColiderSprite = m_gameobjectDic["leftColiderSprite"];

		PromptSprite = m_gameobjectDic["PromptSprite"];
		// Tapping the learned sprite finishes the tutorial directly, without going through the
		// confirmation panel.
		UIEventListener.Get(LearnedSprite).onClick = LearnedSpriteHandler;


		// The collider sprites catch taps on each side and are checked against the hinted side.
		UIEventListener.Get(rightColiderSprite).onClick = rightColiderHandler;
		UIEventListener.Get(leftColiderSprite).onClick = leftColiderHandler;

		return m_gameobject;
    }
	private GameDataModule GetGameDataModule()
	{
		return Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
	}
    public void OnOpen()
	{
		// Relocalizes the labels, hides any leftover tap prompt and shows the tutorial panel in
		// place of the learned one.
		OnLanguageChange(GetLanguageDataModule.CurrentLanguage);
		PromptSprite.SetActive(false);
		TutorialBack.SetActive(true);
		LearnedTutorialBack.SetActive(false);

		// The intro tween restarts from its beginning on every open.
		TutorialBack.GetComponent<UITweener>().ResetToBeginning();
		TutorialBack.GetComponent<UITweener>().PlayForward();

		// The hint tweens are disabled rather than reset, so no hand, effect, background or circle
		// animates until an EVEN_SHOW_HAND for its side turns it back on.
		LeftHand.GetComponent<UITweener>().enabled = false;
		LeftHandEffectSprite.GetComponent<UITweener>().enabled = false;
		LeftBg.GetComponent<UITweener>().enabled = false;
		LeftCircle.GetComponent<UITweener>().enabled = false;
		
		RightHand.GetComponent<UITweener>().enabled = false;
		RightHandEffectSprite.GetComponent<UITweener>().enabled = false;
		RightBg.GetComponent<UITweener>().enabled = false;
		RightCircle.GetComponent<UITweener>().enabled = false;
	}

	public void OnClose()
	{
	}

	public string GetName()
	{
		return ViewNames.GuideViewModule;
	}

	public void SubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.SubscribeEvent(EventID.EVEN_SHOW_HAND, this);
		eventSystem.SubscribeEvent(EventID.EVEN_CHANGE_LANGUAGE, this);
		eventSystem.SubscribeEvent(EventID.EVEN_ShOW_SUCCESS, this);
		eventSystem.SubscribeEvent(EventID.EVEN_SUCCESS_END, this);
	}
	
	public void HandleEvent(EventObject eventObject)
	{
		if (this.m_gameobject == null)
		{
			return;
		}

		switch (eventObject.m_eventId)
		{
			case EventID.EVEN_SHOW_HAND:
				// The payload is a boxed DirectionType; each side reset its tweens so the hint
				// replays whenever shown again.
				if((DirectionType)eventObject.m_eventObject == DirectionType.LEFT)
				{
					m_directionType = DirectionType.LEFT;

					LeftHand.GetComponent<UITweener>().enabled = true;
					LeftHand.GetComponent<UITweener>().ResetToBeginning();
					LeftHand.GetComponent<UITweener>().PlayForward();

					LeftHandEffectSprite.GetComponent<UITweener>().enabled = true;
					LeftHandEffectSprite.GetComponent<UITweener>().ResetToBeginning();
					LeftHandEffectSprite.GetComponent<UITweener>().PlayForward();

					LeftBg.GetComponent<UITweener>().enabled = true;
					LeftBg.GetComponent<UITweener>().ResetToBeginning();
					LeftBg.GetComponent<UITweener>().PlayForward();

					LeftCircle.GetComponent<UITweener>().enabled = true;
					LeftCircle.GetComponent<UITweener>().ResetToBeginning();
					LeftCircle.GetComponent<UITweener>().PlayForward();
				}
				
				if((DirectionType)eventObject.m_eventObject == DirectionType.RIGHT)
				{
					m_directionType = DirectionType.RIGHT;

					RightHand.GetComponent<UITweener>().enabled = true;
					RightHand.GetComponent<UITweener>().ResetToBeginning();
					RightHand.GetComponent<UITweener>().PlayForward();

					RightHandEffectSprite.GetComponent<UITweener>().enabled = true;
					RightHandEffectSprite.GetComponent<UITweener>().ResetToBeginning();
					RightHandEffectSprite.GetComponent<UITweener>().PlayForward();

					RightBg.GetComponent<UITweener>().enabled = true;
					RightBg.GetComponent<UITweener>().ResetToBeginning();
					RightBg.GetComponent<UITweener>().PlayForward();

					RightCircle.GetComponent<UITweener>().enabled = true;
					RightCircle.GetComponent<UITweener>().ResetToBeginning();
					RightCircle.GetComponent<UITweener>().PlayForward();
				}

				// NONE only clears the side and does not stop the tweens, so hints already started
				// keep running, while taps on either collider no longer show the prompt.
				if((DirectionType)eventObject.m_eventObject == DirectionType.NONE)
				{
					m_directionType = DirectionType.NONE;
				}
				break;
			case EventID.EVEN_CHANGE_LANGUAGE:
				// The payload must be a boxed LanguageType, and unboxing anything else throws.
				LanguageType languageType = (LanguageType)eventObject.m_eventObject;
				OnLanguageChange(languageType);
				break;
			case EventID.EVEN_ShOW_SUCCESS:
				ShowSuccessLabel();
				break;
			case EventID.EVEN_SUCCESS_END:
				// Swaps the tutorial panel for the learned panel and plays its entrance tween from
				// the start.
				TutorialBack.SetActive(false);
				LearnedTutorialBack.SetActive(true);

				LearnedTutorialBack.GetComponent<UITweener>().ResetToBeginning();
				LearnedTutorialBack.GetComponent<UITweener>().PlayForward();
				break;
			default:
				break;
		}
	}

	private void LearnedSpriteHandler(GameObject obj)
	{
		// Same finish sequence as the confirmation panel's start button: clear and save the guide
		// progress, dispatch close-tutorial before start-game, then close both views.
		GetGameDataModule().Guide_HandleNum = 0;
		GetGameDataModule().saveGuide();
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVEN_CLOSE_TUTORIAL, null));
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.EVENT_START_GAME, null));
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GuideConfirmViewModule);
		Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GuideViewModule);
	}

	//ColiderSprite点击事件
	private void rightColiderHandler(GameObject obj)
	{
		// The prompt appears only when the player taps the side opposite the hint, as with a LEFT
		// hint and a right tap. A tap on the hinted side, or any tap while the side is NONE, does
		// nothing.
		if(m_directionType == DirectionType.LEFT)
		{
			showPrompt();
		}
	}

	//ColiderSprite点击事件
	private void leftColiderHandler(GameObject obj)
	{
		if (m_directionType == DirectionType.RIGHT)
		{
			showPrompt();
		}
	}

	/// <summary>
	/// Reads the first touch's screen position, converts it to world space through the UI camera
	/// and places the prompt there, then replays the prompt's tween from the start.
	/// </summary>
	private void showPrompt()
	{
		Vector3 touchPosition = UICamera.currentCamera.ScreenToWorldPoint(Input.GetTouch(0).position);

		PromptSprite.SetActive(true);
		PromptSprite.transform.position = touchPosition;

		PromptSprite.GetComponent<UITweener>().enabled = true;
		PromptSprite.GetComponent<UITweener>().ResetToBeginning();
		PromptSprite.GetComponent<UITweener>().PlayForward();
		
	}

	public void OnLanguageChange(LanguageType languageType)
	{
		// Both success labels show the same PROMPT text. The null checks cover calls made before
		// OnCreate.
		if (m_rightSuccessLabel != null)
		{
			m_rightSuccessLabel.text = LanguageManager.GetInfoByID((int)LanguageID.PROMPT);
		}
	
		if (m_leftSuccessLabel != null)
		{
			m_leftSuccessLabel.text = LanguageManager.GetInfoByID((int)LanguageID.PROMPT);
		}
	}

	private void ShowSuccessLabel()
	{
		TweenAlpha tweenAlpha = null;
		// Example: after a RIGHT hint, only the right label is activated and its alpha tween
		// replayed. With NONE, tweenAlpha stays null and nothing is shown.
		switch (m_directionType)
		{
			case DirectionType.NONE:
				break;
			case DirectionType.LEFT:
				m_leftSuccessLabel.gameObject.SetActive(true);
				tweenAlpha = m_leftSuccessLabel.GetComponent<TweenAlpha>();
				break;
			case DirectionType.RIGHT:
				m_rightSuccessLabel.gameObject.SetActive(true);
				tweenAlpha = m_rightSuccessLabel.GetComponent<TweenAlpha>();
				break;
			default:
				break;
		}
		// This also covers a label with no TweenAlpha component, which is then activated but not
		// animated.
		if (tweenAlpha == null)
		{
			return;
		}
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
	}
}
