/*
 * Reads the Tracklink_config table through LocalModel, keying rows by the upper-case ID column
 * rather than id.
 */
using System;

using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Tracklink_configModelImpl : LocalModel<Tracklink_config , Int32 >
	{
		public Tracklink_configModelImpl () 
		{ 
		}

		protected override BeanBuilder GetBuilder()
		{
			return new Tracklink_config ();
		}

		protected override Int32 GetBeanKey(LocalModels.Bean.Tracklink_config bean)
		{
			return bean.ID;
		}
	}
}
