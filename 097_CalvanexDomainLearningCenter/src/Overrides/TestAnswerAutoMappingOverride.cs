/*
 * Maps each test answer's reference to its test result as a many-to-one link and names the
 * database index on that foreign key.
 */
using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class TestAnswerAutoMappingOverride : IAutoMappingOverride<TestAnswer>
    {
        public void Override(AutoMapping<TestAnswer> mapping)
        {
            mapping.References(a => a.TestResult).Index("Entities_TestAnswer_TestResult");
        }
    }
}
