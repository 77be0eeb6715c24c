/*
 * Maps Material's Version and stores Order in a backtick-quoted column, since ORDER is a reserved
 * SQL word.
 */
using System;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
	public class MaterialAutoMappingOverride : IAutoMappingOverride<Material>
	{
		public void Override(AutoMapping<Material> mapping)
		{
			mapping.Map(c => c.Version);
            mapping.Map(m => m.Order, "`Order`");
		}
	}
}
