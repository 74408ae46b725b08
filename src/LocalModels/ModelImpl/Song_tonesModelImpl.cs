/*
 * Reads the Song_tones table through LocalModel; each row becomes a Song_tones bean keyed by id.
 */
using System;

using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Song_tonesModelImpl : LocalModel<Song_tones , Int32 >
	{
		public Song_tonesModelImpl () 
		{ 
		}

		protected override BeanBuilder GetBuilder()
		{
			return new Song_tones ();
		}

		protected override Int32 GetBeanKey(LocalModels.Bean.Song_tones bean)
		{
			return bean.id;
		}
	}
}
