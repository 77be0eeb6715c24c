using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class ProfileAutoMappingOverride : IAutoMappingOverride<Profile>
    {
        public void Override(AutoMapping<Profile> mapping)
        {
			mapping.References(p => p.AccessGroup).Column("AccessGroupId");

		    mapping.HasMany(p => p.Courses).KeyColumn("ProfileId").Inverse().Cascade.AllDeleteOrphan().AsSet();
		    mapping.IgnoreProperty(p => p.ExamAreas);
		}
    }
}
