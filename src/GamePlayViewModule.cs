/*
 * Builds and refreshes the in-game HUD: the level label, the distance score and a level-up banner
 * whose tweens replay on each level change. OnCreate must run first, because it instantiates the
 * prefab and caches the labels and tweeners that OnOpen and HandleEvent read. Every shown value is
 * read fresh from the shared GameDataModule rather than taken from the event payload.
 */
using System.Collections.Generic;
using UnityEngine;

internal class GamePlayViewModule : EventObserver, Module, ViewModule
{
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;
	/// <summary>
	/// Filled in OnCreate with the tweeners under both level labels, so a level-up can restart the
	/// whole banner animation in one loop.
	/// </summary>
	private List<UITweener> tweeners = new List<UITweener>();

	private UILabel NowLv;
	private UILabel NowScore;
	private GameObject LvLabel1;
	private GameObject m_left;
	private GameObject m_right;
	private UILabel LvLabel2;

	public GamePlayViewModule()
    {
    }

    public GameObject OnCreate()
    {
        this.m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/gameplayUI"));
        this.m_gameobjectDic = ViewTools.collectAllGameObjects(this.m_gameobject);
		LvLabel1 = m_gameobjectDic["LvLabel1"];
		NowLv = m_gameobjectDic["NowLv"].GetComponent<UILabel>();
		NowScore = m_gameobjectDic["NowScore"].GetComponent<UILabel>();
		LvLabel2 = m_gameobjectDic["LvLabel2"].GetComponent<UILabel>();

		tweeners.AddRange(LvLabel1.GetComponentsInChildren<UITweener>());
		tweeners.AddRange(LvLabel2.GetComponentsInChildren<UITweener>());

		m_left = m_gameobjectDic["left"];
		m_right = m_gameobjectDic["right"];

		// Placeholder text until OnOpen overwrites it with the stored level.
		NowLv.text = "Lv1";

		return m_gameobject;
    }
    private bool m_ishand = true;
	private GameDataModule GetGameDataModule()
	{
		return Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
	}
    public void OnOpen()
    {
		// Example: a stored Lev of 3 shows "Lv3" here and "3" in LvLabel2.
		NowLv.text = "Lv" + GetGameDataModule().Lev;
		LvLabel2.text = GetGameDataModule().Lev.ToString();
		m_ishand = true;
    }

    public void OnClose()
    {
    }

    public string GetName()
    {
        return ViewNames.GamePlayViewModule;
	}

	public void SubscribeEvents(EventSystem eventSystem)
	{
        eventSystem.SubscribeEvent(EventID.EVEN_UPDATE_PROGRESSBAR_DISTANCE, this);
        eventSystem.SubscribeEvent(EventID.EVENT_AFTER_LEV_UPDATE, this);
        eventSystem.SubscribeEvent(EventID.EVENT_START_GAME, this);
		eventSystem.SubscribeEvent(EventID.EVEN_CLICK_RIGHT_COLIDER, this);
	}

    public void HandleEvent(EventObject eventObject)
    {
		// Events can arrive before OnCreate has built the view, and returning here keeps the
		// still-null cached labels from being used.
		if (this.m_gameobject == null)
        {
            return;
        }
		switch (eventObject.m_eventId)
		{
			case EventID.EVEN_UPDATE_PROGRESSBAR_DISTANCE:
					NowScore.text = GetGameDataModule().Distance.ToString();
				break;
			case EventID.EVENT_AFTER_LEV_UPDATE:
					NowLv.text = "Lv" + GetGameDataModule().Lev;
					LvLabel2.text = GetGameDataModule().Lev.ToString();
					// The banner is activated before its tweens restart. Each tweener is reset to
					// its start before PlayForward, so the animation replays from the beginning on
					// every level-up instead of staying at its end state.
					LvLabel1.SetActive(true);
					for(int i = 0; i < tweeners.Count; i++)
					{
						tweeners[i].ResetToBeginning();
						tweeners[i].PlayForward();
					}
				break;
		}
    }
}
