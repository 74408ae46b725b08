/*
 * Reads the Tracklink_wave table through LocalModel, keying rows by ID; a repeated ID keeps only
 * the last row for lookup.
 */
using System;

using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Tracklink_waveModelImpl : LocalModel<Tracklink_wave , Int32 >
	{
		public Tracklink_waveModelImpl () 
		{ 
		}

		protected override BeanBuilder GetBuilder()
		{
			return new Tracklink_wave ();
		}

		protected override Int32 GetBeanKey(LocalModels.Bean.Tracklink_wave bean)
		{
			return bean.ID;
		}
	}
}
