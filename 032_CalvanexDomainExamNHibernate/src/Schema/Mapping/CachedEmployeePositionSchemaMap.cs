/*
 * Maps cached employee positions to CachedEmployeePositions with identity ids; only Name is
 * required.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedEmployeePositionSchemaMap : ClassMap<CachedEmployeePositionSchema>
    {
        public CachedEmployeePositionSchemaMap()
        {
            Table(@"CachedEmployeePositions");

            Id(p => p.Id).GeneratedBy.Identity();

            Map(p => p.Name).Not.Nullable();
            Map(p => p.GroupChain);
        }
    }
}
