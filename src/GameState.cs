/*
 * Acts as the gameplay state of the outer state machine. On entry it sets up the ball count and
 * audio, builds a GameController, sends it into its guide or normal start state, preloads assets
 * and then starts listening. Every subscribed event is passed straight to the controller, so game
 * logic lives there and this class only wires lifecycle and events. OnExit removes the same event
 * list, so SubscribeEvent and UnSubscribeEvent must be kept in step whenever an event is added or
 * removed.
 */
using UnityEngine;

public class GameState : State, EventObserver
{
    private GameController m_gameController;

    public GameState()
    {
    }

    /// <summary>
    /// Null until OnEnter has run.
    /// </summary>
    public GameController GetGameController
    {
        get 
        {
            return m_gameController;
        }
    }

	public GameDataModule GetGameDataModule()
	{
		return Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
	}

	public AudioDataModule GetAudioDataModule()
	{
		return Singleton<DataModuleManager>.GetSingleton().GetDataModule<AudioDataModule>(DataNames.AUDIO);
	}

    public override void OnEnter()
    {
		// On the very first play, the player is given the starting ball allowance
		// GameDataModule.m_addBalls.
		if(GetGameDataModule().GetPlayTimes() == 0)
		{
			GetGameDataModule().SetRemainBalls(GameDataModule.m_addBalls);
		}

        // Built before the state switch below and before subscription, so once events start
        // flowing HandleEvent has a controller to forward to.
        m_gameController = GameController.Builder();

		// Mutes or unmutes all Unity audio globally from the stored preference: 1 is full volume,
		// 0 is silence.
		AudioListener.volume = GetAudioDataModule().IsAudioOpen ? 1 : 0;

		// Guide players start in GUIDE_INIT and everyone else in INIT.
		if(GetGameDataModule().IsGuide())
		{
			m_gameController.SwitchState(EGameState.GUIDE_INIT);
		}
		else
		{
			m_gameController.SwitchState(EGameState.INIT);
		}

		//预加载
		{
			// The returned objects are discarded. These calls only load the assets ahead of play.
			ResourcesManager.Load<GameObject>("Prefab/other/LastDeathLineCube");
			ResourcesManager.Load<GameObject>("Prefab/other/BestScoreLineCube");
			// Each track effect has a right and a left variant. For an entry "x", this loads
			// Effect_x_R and then Effect_x_L.
			for(int i = 0; i < GetGameDataModule().TrackEffectList.Count; i++)
			{
				ResourcesManager.Load<GameObject>("Prefab/Effect/Effect_" + GetGameDataModule().TrackEffectList[i] + "_R");
				ResourcesManager.Load<GameObject>("Prefab/Effect/Effect_" + GetGameDataModule().TrackEffectList[i] + "_L");
			}
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints1");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints2");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints3");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints4");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints5");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints6");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints7");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints8");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints9");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints10");
			ResourcesManager.Load<GameObject>("Prefab/map/TrackGroups/TrackPoints11");
			ResourcesManager.Load<GameObject>("Prefab/Effect/Effect_yinfu");
			ResourcesManager.Load<GameObject>("Prefab/Effect/Effect_yinfu1");
			// Runs i from 1 to 40 inclusive, loading duijie1 through duijie40.
			for(int i = 1; i < 41; i++)
			{
				ResourcesManager.Load<GameObject>("Pack/Music/duijie" + i);
			}
		}

        // Subscribed last, after the controller exists and the assets are loaded.
        this.SubscribeEvent();
    }

    public override void OnExit()
    {
        // Removes exactly the set added in SubscribeEvent, so the state stops receiving game input
        // once it is left.
        this.UnSubscribeEvent();
    }

    public override string GetName()
    {
        return StateNames.GameState;
    }

    private void SubscribeEvent()
    {
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVEN_CLICK_RIGHT_COLIDER, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVEN_CLICK_LEFT_COLIDER, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVENT_START_GAME, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVENT_CONTINUE_GAME, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVEN_CLOSE_TUTORIAL, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVENT_AFTER_LEV_UPDATE, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.PROP_EFFECT_END, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVENT_START_GUIDE, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVENT_JUMP_TO_END, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVENT_GAME_OVER, this);
        Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventID.EVEN_AGAIN_LEARN, this);
    }

    private void UnSubscribeEvent()
    {
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVEN_CLICK_RIGHT_COLIDER, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVEN_CLICK_LEFT_COLIDER, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVENT_START_GAME, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVENT_CONTINUE_GAME, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVEN_CLOSE_TUTORIAL, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVENT_AFTER_LEV_UPDATE, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.PROP_EFFECT_END, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVENT_START_GUIDE, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVENT_JUMP_TO_END, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVENT_GAME_OVER, this);
        Singleton<EventSystem>.GetSingleton().UnSubscribeEvent(EventID.EVEN_AGAIN_LEARN, this);
    }

    public void HandleEvent(EventObject eventObject)
    {
		// Drops events delivered while no controller has been built.
		if(m_gameController != null)
		{
			m_gameController.HandleEvent(eventObject);
		}
    }
}
