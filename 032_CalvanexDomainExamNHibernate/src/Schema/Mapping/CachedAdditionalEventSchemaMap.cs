/*
 * Maps cached additional events to CachedAdditionalEvents, storing only a database-generated
 * identity key and a required name.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    /// <summary>
    /// Информация об общем собрании
    /// </summary>
    public class CachedAdditionalEventSchemaMap : ClassMap<CachedAdditionalEventSchema>
    {
        public CachedAdditionalEventSchemaMap()
        {
            Table("CachedAdditionalEvents");

            Id(e => e.Id).GeneratedBy.Identity();

            Map(e => e.Name).Not.Nullable();
        }
    }
}
