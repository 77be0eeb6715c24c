/*
 * Maps additional event results to the AdditionalEventResults table with a database-generated key,
 * required flags, timestamp and id columns, optional JSON settings, and links to an event, an
 * employee and a profile result.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class AdditionalEventResultSchemaMap : ClassMap<AdditionalEventResultSchema>
    {
        public AdditionalEventResultSchemaMap()
        {
            Table("AdditionalEventResults");

            Id(ae => ae.Id).GeneratedBy.Identity();
            Map(ae => ae.IsPassed).Not.Nullable();
            Map(ae => ae.IsTemporary).Not.Nullable();
            Map(ae => ae.Timestamp).Not.Nullable();
            Map(ae => ae.ConcreteProfileId).Not.Nullable();
            Map(ae => ae.ConcreteAdditionalEvent).Not.Nullable();
            Map(ae => ae.ConcreteEmployeeId).Not.Nullable();
            Map(ae => ae.JsonSettings).Nullable();

            // None of the three references is marked Not.Nullable, so their key columns accept
            // null; Cascade.SaveUpdate makes saving a result also save or update what it
            // references.
            References(ae => ae.AdditionalEventMapped,
                       "AdditionalEventId").Cascade.SaveUpdate();
            References(ae => ae.EmployeeMapped,
                       "CachedEmployeeId").Cascade.SaveUpdate();
            // ProfileResultSchemaMap uses the same ProfileResultId column as the key of its
            // additional event results collection.
            References(ae => ae.ProfileResultMapped,
                       "ProfileResultId").Cascade.SaveUpdate();
        }
    }
}
