/*
 * Maps exam responsibles to CachedExamResponsibles with identity ids.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedExamResponsibleSchemaMap : ClassMap<CachedExamResponsibleSchema>
    {
        public CachedExamResponsibleSchemaMap()
        {
            Table(@"CachedExamResponsibles");

            Id(r => r.Id).GeneratedBy.Identity();

            // FullName is unique, so two responsibles with the same full name cannot be stored.
            Map(r => r.FullName).Not.Nullable().Unique();
        }
    }
}
