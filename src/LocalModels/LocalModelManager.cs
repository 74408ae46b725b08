/*
 * Hands out one model per table. Each getter uses ??, so its first call makes the model and every
 * later call returns that same object; a new LocalModelManager starts with none.
 */
using LocalModels.Model;

namespace LocalModels
{
	/// <summary>
	/// One model per table, made on first use.
	/// </summary>
	public class LocalModelManager
	{
		/// <summary>
		/// Null until its getter is first called; the getters are the only place these fields are
		/// set.
		/// </summary>
		Language_ComparisonTableModel m_language;
		Tracklink_configModel m_trackConfig;
		Tracklink_waveModel m_trackWave;
		Rangecolors_dataModel m_rangeColors;
		Song_songsModel m_songs;
		Song_tonesModel m_tones;

		public Language_ComparisonTableModel GetLanguage_ComparisonTableModelInstance ()
		{
			return m_language ?? (m_language = new Language_ComparisonTableModel ());
		}

		public Tracklink_configModel GetTracklink_configModelInstance ()
		{
			return m_trackConfig ?? (m_trackConfig = new Tracklink_configModel ());
		}

		public Tracklink_waveModel GetTracklink_waveModelInstance ()
		{
			return m_trackWave ?? (m_trackWave = new Tracklink_waveModel ());
		}

		public Rangecolors_dataModel GetRangecolors_dataModelInstance ()
		{
			return m_rangeColors ?? (m_rangeColors = new Rangecolors_dataModel ());
		}

		public Song_songsModel GetSong_songsModelInstance ()
		{
			return m_songs ?? (m_songs = new Song_songsModel ());
		}

		public Song_tonesModel GetSong_tonesModelInstance ()
		{
			return m_tones ?? (m_tones = new Song_tonesModel ());
		}
	}
}
