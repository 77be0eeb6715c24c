/*
 * Maps each TestTemplatePercent entry to one Material and one TestTemplate through two many-to-one
 * references stored as foreign key columns.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class TestTemplatePercentAutoMappingOverride : IAutoMappingOverride<TestTemplatePercent>
    {
        public void Override(AutoMapping<TestTemplatePercent> mapping)
        {
		    mapping.References(p => p.Material);
			 mapping.References(p => p.TestTemplate);
		}
    }
}
