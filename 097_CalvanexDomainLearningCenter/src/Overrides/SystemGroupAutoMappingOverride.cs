/*
 * Maps a system group's profiles through AccessGroupId, the column Profile's AccessGroup reference
 * uses, and its users as a many-to-many set.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
	public class SystemGroupAutoMappingOverride : IAutoMappingOverride<SystemGroup>
	{
		public void Override(AutoMapping<SystemGroup> mapping)
		{
			mapping.HasMany(m => m.Profiles).KeyColumn("AccessGroupId");
			mapping.HasManyToMany(m => m.Users).AsSet();
		}
	}
}
