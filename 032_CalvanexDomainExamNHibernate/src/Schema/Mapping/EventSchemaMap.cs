/*
 * Maps journal events to Events with an identity key, a required author and sequence number, and
 * optional content and journal columns.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    /// <summary>
    /// Маппинг схемы данных события приложения (журналы)
    /// </summary>
    public class EventSchemaMap : ClassMap<EventSchema>
    {
        public EventSchemaMap()
        {
            Table("Events");

            Id(t => t.Id).GeneratedBy.Identity();
            Map(a => a.CreatedBy).Not.Nullable();
            Map(a => a.Seq).Not.Nullable();
            Map(a => a.Content);
            Map(a => a.Journal);
        }
    }
}
