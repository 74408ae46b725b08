/*
 * Reads the Rangecolors_data table through LocalModel, building each row as a Rangecolors_data
 * keyed by its id column.
 */
using System;

using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Rangecolors_dataModelImpl : LocalModel<Rangecolors_data , Int32 >
	{
		public Rangecolors_dataModelImpl () 
		{ 
		}

		protected override BeanBuilder GetBuilder()
		{
			return new Rangecolors_data ();
		}

		protected override Int32 GetBeanKey(LocalModels.Bean.Rangecolors_data bean)
		{
			return bean.id;
		}
	}
}
