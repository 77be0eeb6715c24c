/*
 * Maps unhandled application events to UnhandledEvents, with an identity key, a required author,
 * and optional content and exception text.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    /// <summary>
    /// Маппинг схемы данных события приложения
    /// </summary>
    public class UnhandledEventSchemaMap : ClassMap<UnhandledEventSchema>
    {

        public UnhandledEventSchemaMap()
        {
            Table("UnhandledEvents");

            Id(t => t.Id).GeneratedBy.Identity();
            Map(a => a.CreatedBy).Not.Nullable();
            Map(a => a.Content);
            Map(a => a.Exception);
        }
    }
}
