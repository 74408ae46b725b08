namespace LocalModels.Bean
{
	public class Language_ComparisonTable : BeanBuilder
	{
		public int id;
		public string english;
		public string chinese;
		public string italian;
		public string spanish;
		public string turkish;
		public string thai;
		/// <summary>Indonesian.</summary>
		public string india;
		public string portuguese;
		public string german;
		public string russian;
		public string japanese;
		public string korean;
	}

	public class Tracklink_config : BeanBuilder
	{
		public int ID;
		/// <summary>The first wave of a real game; the guide uses the waves below it.</summary>
		public int GameId;
	}

	public class Tracklink_wave : BeanBuilder
	{
		public int ID;
		/// <summary>Comma-separated TrackPoints numbers.</summary>
		public string obstacleRandomGroup;
		/// <summary>How many groups are placed before the next wave.</summary>
		public int obstacleGroupNum;
	}

	public class Rangecolors_data : BeanBuilder
	{
		public int id;
		public int level;
		public int materialsdataid;
	}

	public class Song_songs : BeanBuilder
	{
		public int id;
		/// <summary>Tone groups, e.g. "3-5,7".</summary>
		public string tones;
	}

	public class Song_tones : BeanBuilder
	{
		public int id;
		public string path;
	}
}
