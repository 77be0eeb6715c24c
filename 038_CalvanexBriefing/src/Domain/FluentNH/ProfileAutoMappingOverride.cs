/*
 * Adjusts Profile's NHibernate automapping: SyncProfileId is mapped as a property, and Workers as
 * a many-to-many set.
 */
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.FluentNH
{
	public class ProfileAutoMappingOverride : IAutoMappingOverride<Profile>
	{
		public void Override(FluentNHibernate.Automapping.AutoMapping<Profile> mapping)
		{
			mapping.Map(e => e.SyncProfileId);
			mapping.HasManyToMany(e => e.Workers).AsSet();
		}
	}
}
