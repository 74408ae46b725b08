/*
 * Reads the Song_songs table through LocalModel; each row becomes a Song_songs bean keyed by id.
 */
using System;

using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Song_songsModelImpl : LocalModel<Song_songs , Int32 >
	{
		public Song_songsModelImpl () 
		{ 
		}

		protected override BeanBuilder GetBuilder()
		{
			return new Song_songs ();
		}

		protected override Int32 GetBeanKey(LocalModels.Bean.Song_songs bean)
		{
			return bean.id;
		}
	}
}
