/*
 * Local model for the Language_ComparisonTable bean, which creates beans through GetBuilder and
 * keys each one by its integer id.
 */
using System;

using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Language_ComparisonTableModelImpl : LocalModel<Language_ComparisonTable , Int32 >
	{
		public Language_ComparisonTableModelImpl () 
		{ 
		}

		protected override BeanBuilder GetBuilder()
		{
			return new Language_ComparisonTable ();
		}

		protected override Int32 GetBeanKey(LocalModels.Bean.Language_ComparisonTable bean)
		{
			// The element's id is its lookup key.
			return bean.id;
		}
	}
}
