/*
 * Drives the game from side taps: each tap is checked against whether the next track lies right or
 * left of the ball. In the lesson a right tap moves the ball and shows the hand again until enough
 * moves are made, then the confirm view opens. In play a wrong tap dispatches game over; a right
 * one moves the ball, adds distance and plays the song's current tones, and entering a new wave
 * raises the level and recolours the roads. The map, roads and ball position are reset on INIT and
 * GUIDE_INIT, and before each round after the first.
 */
using UnityEngine;

public enum EGameState
{
	INIT,
	GUIDE_INIT,
	GUIDE,
	PLAY,
	OVER,
}

/// <summary>
/// Runs the map, the lesson and the rounds: GameState builds it on entry and forwards its
/// subscribed events here.
/// </summary>
public class GameController
{
	/// <summary>
	/// Parent the map is built under; made once in Builder and reused on every reset.
	/// </summary>
	GameObject m_mapRoot;
	MapController m_mapController;
	OpGameController m_opGameController;
	/// <summary>
	/// HandleEvent and StartRound set this directly as well as SwitchState; OnSideTap acts only in
	/// GUIDE and PLAY, and game over only in PLAY.
	/// </summary>
	EGameState m_state;
	/// <summary>
	/// The road just left (m_loadRoad) and the road the ball stands on (m_currentRoad), both
	/// recoloured on each move.
	/// </summary>
	Roads m_roads = new Roads ();
	// The x the ball stands at; it starts at 0, before the first track.
	float m_ballX;
	/// <summary>
	/// Group of the track the ball stands on; null until the first move, which counts as no group
	/// change.
	/// </summary>
	GameObject m_currentGroup;
	/// <summary>
	/// Whether a round has started since the last reset, so that a later round rebuilds the map
	/// first.
	/// </summary>
	bool m_roundPlayed;

	/// <summary>
	/// Use this rather than the constructor: the methods rely on the map root and map controller it
	/// sets.
	/// </summary>
	public static GameController Builder ()
	{
		GameController controller = new GameController ();
		controller.m_mapRoot = new GameObject ("Map");
		controller.m_mapController = new MapController ();
		controller.m_opGameController = new OpGameController ();
		return controller;
	}

	GameDataModule GetGameDataModule ()
	{
		return Singleton<DataModuleManager>.GetSingleton ().GetDataModule<GameDataModule> (DataNames.GameDataModule);
	}

	SongDataModule GetSongDataModule ()
	{
		return Singleton<DataModuleManager>.GetSingleton ().GetDataModule<SongDataModule> (DataNames.SONG);
	}

	/// <summary>
	/// Only INIT and GUIDE_INIT rebuild the map; other states just set m_state.
	/// </summary>
	public void SwitchState (EGameState state)
	{
		m_state = state;
		switch (state) {
		case EGameState.INIT:
		case EGameState.GUIDE_INIT:
			ResetMap ();
			break;
		}
	}

	void ResetMap ()
	{
		// The map is cleared and rebuilt under the same root, and the roads and group are dropped
		// with it, so no field still points at the old tracks.
		m_mapController.clearMap ();
		m_mapController.initMap (m_mapRoot);
		m_ballX = 0;
		m_currentGroup = null;
		m_roads = new Roads ();
		m_roundPlayed = false;
	}

	public void HandleEvent (EventObject eventObject)
	{
		switch (eventObject.m_eventId) {
		case EventID.EVENT_START_GAME:
			StartRound ();
			break;
		case EventID.EVENT_START_GUIDE:
		case EventID.EVEN_AGAIN_LEARN:
			// Starting or repeating the lesson opens the guide view and points the hand at the
			// next track's side.
			m_state = EGameState.GUIDE;
			Singleton<ViewModuleManager>.GetSingleton ().OpenView (ViewNames.GuideViewModule);
			ShowHand ();
			break;
		case EventID.EVEN_CLICK_LEFT_COLIDER:
			OnSideTap (DirectionType.LEFT);
			break;
		case EventID.EVEN_CLICK_RIGHT_COLIDER:
			OnSideTap (DirectionType.RIGHT);
			break;
		case EventID.EVENT_GAME_OVER:
			// Game over outside PLAY is ignored, so a second dispatch in the same round does not
			// open the report view again.
			if (m_state == EGameState.PLAY) {
				m_state = EGameState.OVER;
				Singleton<ViewModuleManager>.GetSingleton ().CloseView (ViewNames.GamePlayViewModule);
				Singleton<ViewModuleManager>.GetSingleton ().OpenView (ViewNames.ReportViewModule);
			}
			break;
		case EventID.EVEN_CLOSE_TUTORIAL:
			SwitchState (EGameState.INIT);
			break;
		}
	}

	void StartRound ()
	{
		// The first round uses the map built on INIT; each later one rebuilds it so the ball
		// starts again at x 0.
		if (m_roundPlayed) {
			ResetMap ();
		}
		m_roundPlayed = true;
		m_state = EGameState.PLAY;
		GameDataModule data = GetGameDataModule ();
		// The data module is prepared for the round before the play view opens, and a song is
		// chosen for the tones played on each right tap.
		data.SetRemainBalls (-1);
		data.SetPlayTimes ();
		data.clear ();
		data.Distance = 0;
		Singleton<ViewModuleManager>.GetSingleton ().OpenView (ViewNames.GamePlayViewModule);
		GetSongDataModule ().RandomSong ();
	}

	/// <summary>The side of the next track: right when it lies right of the ball, else left.</summary>
	DirectionType NextSide ()
	{
		// Example: ball at x 0 and next track at x 1.5 gives RIGHT; a track at x -1.5, or exactly
		// at 0, gives LEFT, as a tie goes left.
		return m_mapController.GetNextTrackPosition ().x > m_ballX ? DirectionType.RIGHT : DirectionType.LEFT;
	}

	void ShowHand ()
	{
		Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_SHOW_HAND, NextSide ()));
	}

	void OnSideTap (DirectionType side)
	{
		if (m_state == EGameState.GUIDE) {
			// A wrong tap does not end the lesson.
			if (side == NextSide ()) {
				Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVEN_ShOW_SUCCESS));
				MoveOn ();
				GameDataModule data = GetGameDataModule ();
				data.Guide_HandleNum += 1;
				// Example: with m_GuideTimes 3, the confirm view opens on the tap that lifts the
				// counter from 3 to 4; until then each right tap shows the hand again.
				if (data.Guide_HandleNum > data.m_GuideTimes) {
					Singleton<ViewModuleManager>.GetSingleton ().OpenView (ViewNames.GuideConfirmViewModule);
				} else {
					ShowHand ();
				}
			}
		} else if (m_state == EGameState.PLAY) {
			// A wrong side dispatches game over and returns before the ball moves or any distance
			// is added.
			if (side != NextSide ()) {
				Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.EVENT_GAME_OVER));
				return;
			}
			bool newWave = MoveOn ();
			GameDataModule data = GetGameDataModule ();
			data.Distance = data.Distance + 1;
			// This step's tones play before the song moves on to its next tone.
			foreach (string path in GetSongDataModule ().GetCurrentTonePath ()) {
				AudioPlayer.Builder ().PlayAudio (path);
			}
			GetSongDataModule ().NextTone ();
			// Level and skin change only when MoveOn reports a new wave, not on every group
			// change.
			if (newWave) {
				data.Lev = data.Lev + 1;
				SkinManager skin = Singleton<SkinManager>.GetSingleton ();
				// The skin is picked by the new level, then every road, the current road and the
				// medium are refreshed with it.
				skin.CurrentId = skin.GetMaterialsDatasIDByLevel (data.Lev);
				skin.RefreshAllRoadMaterials ();
				skin.RefreshCurrentRoadMaterial ();
				skin.RefreshCurrentMedium ();
			}
		}
	}

	/// <summary>
	/// The ball takes the next track and the roads are recoloured; entering a new group recycles
	/// the passed segment. True when that group belongs to a new wave.
	/// </summary>
	bool MoveOn ()
	{
		// The ball's x becomes the taken track's local x, which the next NextSide check compares
		// against.
		GameObject track = m_mapController.GetTrackByIndex ();
		m_ballX = track.transform.localPosition.x;
		// The old current road becomes the load road, so the two refreshes recolour both the road
		// left behind and the road entered.
		m_roads.m_loadRoad = m_roads.m_currentRoad;
		m_roads.m_currentRoad = track;
		SkinManager skin = Singleton<SkinManager>.GetSingleton ();
		skin.RefreshLoadRoad (m_roads.m_loadRoad);
		skin.RefreshCurrentRoad (m_roads.m_currentRoad);

		GameObject group = track.transform.parent.gameObject;
		// The first move only records its group; a move within the same group changes nothing
		// more.
		if (m_currentGroup == null || group == m_currentGroup) {
			m_currentGroup = group;
			return false;
		}
		// The wave of the group being left is read before m_currentGroup moves on, so the two IDs
		// can be compared.
		int lastWave = m_currentGroup.GetComponent<TrackGroupBehaviourScript> ().TrackData.ID;
		m_currentGroup = group;
		// RunMap runs on every group change, whether or not the wave changes. Example: leaving a
		// wave 2 group for another wave 2 group gives false; leaving it for a wave 3 group gives
		// true.
		m_mapController.RunMap ();
		return group.GetComponent<TrackGroupBehaviourScript> ().TrackData.ID != lastWave;
	}
}
