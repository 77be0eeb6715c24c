/*
 * Maps each test result's reference to its attempt as a many-to-one link, with a named index on
 * that foreign key column.
 */
using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class TestResultAutoMappingOverride : IAutoMappingOverride<TestResult>
    {
        public void Override(AutoMapping<TestResult> mapping)
        {
            mapping.References(r => r.Attempt).Index("Entities_TestResult_Attempt");
        }
    }
}
