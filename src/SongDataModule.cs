/*
 * Keeps the current song and its parsed tone groups, and steps through them one group at a time. A
 * song's tone string is split into groups by commas and into ids by hyphens. GetCurrentTonePath
 * turns the current group's ids into tone paths, and advancing past the last group picks a new
 * random song.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LocalModels.Bean;
public class SongDataModule : EventObserver, DataModule
{
	int m_currentToneIndex = 0;
	Song_songs m_currentSong;
	List<ToneData> m_tonesDatas = new List<ToneData>();

	public SongDataModule ()
	{

	}

	public string GetName ()
	{
		return DataNames.SONG;
	}

	public void SubscribeEvents (EventSystem eventSystem)
	{

	}

	public void HandleEvent (EventObject eventObject)
	{
		
	}

	public void LoadSongDatas ()
	{
		
	}

	void LoadSongData (LocalModels.Bean.Song_songs song)
	{
		// Tones from any previous song are dropped before parsing; e.g. "3-7,12" gives groups
		// [3,7] and [12], and the empty segment in "3,,4" is skipped.
		m_tonesDatas.Clear ();
		string[] tonesArray = song.tones.Split (',');
		for (int i = 0; i < tonesArray.Length; i++) {
			if (tonesArray [i] != string.Empty) {
				string[] groupArray = tonesArray [i].Split ('-');
				ToneData toneData = new ToneData ();
				for (int j = 0; j < groupArray.Length; j++) {
					// int.Parse throws on a non-numeric id, such as the empty piece that a
					// trailing '-' leaves.
					toneData.m_toneData.Add (int.Parse (groupArray [j]));
				}
				m_tonesDatas.Add (toneData);
			}
		}
	}

	public void RandomSong ()
	{
		// Destroy resets the index to 0 before the new song is loaded.
		Destroy ();
		IList<Song_songs> allSongs = Singleton<LocalModels.LocalModelManager>.GetSingleton ().GetSong_songsModelInstance ().GetAllElements ();
		int index = UnityEngine.Random.Range (0, allSongs.Count);
		m_currentSong = allSongs [index];
		LoadSongData (m_currentSong);
	}

	public void RangeSong (int songID)
	{
		Destroy ();
		IList<Song_songs> allSongs = Singleton<LocalModels.LocalModelManager>.GetSingleton ().GetSong_songsModelInstance ().GetAllElements ();
		m_currentSong = allSongs.Where (c => c.id == songID).FirstOrDefault ();
		LoadSongData (m_currentSong);
	}

	public void NextTone ()
	{
		m_currentToneIndex++;
		// Advancing past the last group resets to the first group of a newly chosen random song.
		if (m_currentToneIndex >= m_tonesDatas.Count) {
			m_currentToneIndex = 0;
			RandomSong ();
		}
	}

	public List<string> GetCurrentTonePath ()
	{
		List<string> paths = new List<string> ();
		// Indexes m_tonesDatas directly, so a song with at least one group must be loaded first.
		for (int i = 0; i < m_tonesDatas [m_currentToneIndex].m_toneData.Count; i++) {
			LocalModels.Bean.Song_tones tone = Singleton<LocalModels.LocalModelManager>.GetSingleton ().GetSong_tonesModelInstance ().GetElementById (m_tonesDatas [m_currentToneIndex].m_toneData [i]);
			paths.Add (tone.path);
		}
		return paths;
	}

	public void Destroy ()
	{
		m_currentToneIndex = 0;
		m_currentSong = null;
	}
}

public class ToneData
{
	public List<int> m_toneData = new List<int> ();
}
