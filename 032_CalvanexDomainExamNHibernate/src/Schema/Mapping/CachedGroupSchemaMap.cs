/*
 * Maps cached groups to CachedGroups with identity ids; every mapped column, including both ends
 * of the exam period, is required.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedGroupSchemaMap : ClassMap<CachedGroupSchema>
    {
        public CachedGroupSchemaMap()
        {
            Table(@"CachedGroups");

            Id(g => g.Id).GeneratedBy.Identity();

            Map(g => g.Prefix).Not.Nullable();
            Map(g => g.Name).Not.Nullable();
            Map(g => g.Description).Not.Nullable();
            Map(g => g.ExamPeriodBegin).Not.Nullable();
            Map(g => g.ExamPeriodEnd).Not.Nullable();
        }
    }
}
