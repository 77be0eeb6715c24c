/*
 * Maps cached tickets to CachedTickets with identity ids and all columns required.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedTicketSchemaMap : ClassMap<CachedTicketSchema>
    {
        public CachedTicketSchemaMap()
        {
            Table(@"CachedTickets");

            Id(t => t.Id).GeneratedBy.Identity();
            Map(t => t.Number).Not.Nullable();
            Map(t => t.QuestionsCount).Not.Nullable();
            // UniqueId is unique across all tickets, not per course or topic.
            Map(t => t.UniqueId).Not.Nullable().Unique();
        }
    }
}
