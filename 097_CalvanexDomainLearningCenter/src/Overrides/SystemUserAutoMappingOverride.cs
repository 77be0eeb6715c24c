/*
 * Adds a named index on SystemUser.Login and maps the user's groups as a many-to-many set, which
 * holds no duplicates.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
	public class SystemUserAutoMappingOverride : IAutoMappingOverride<SystemUser>
	{
		public void Override(AutoMapping<SystemUser> mapping)
		{
			mapping.Map(u => u.Login).Index("Entities_Index_On_Login");
			mapping.HasManyToMany(m => m.Groups).AsSet();
		}
	}
}
