/*
 * Maps a test template's material distribution as a one-to-many collection and its single material
 * as a many-to-one reference.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class TestTemplateAutoMappingOverride : IAutoMappingOverride<TestTemplate>
    {
        public void Override(AutoMapping<TestTemplate> mapping)
        {
		    mapping.HasMany(m => m.MaterialsDistribution);
			 mapping.References(m => m.Material);
		}
    }
}
