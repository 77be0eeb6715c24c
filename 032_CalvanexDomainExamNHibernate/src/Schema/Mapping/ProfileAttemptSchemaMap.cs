/*
 * Maps profile attempts as a subclass with a pass flag, a reason, exam areas and a main company
 * reference cascaded on save.
 */
using FluentNHibernate.Mapping;
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class ProfileAttemptSchemaMap : SubclassMap<ProfileAttemptSchema>
    {
        public ProfileAttemptSchemaMap()
        {
            DiscriminatorValue((int)AttemptType.ProfileAttempt);
            Map(a => a.IsPassed);
            // Default("0") only sets the column default in generated DDL; NHibernate still writes
            // the property's own value, null included.
            Map(b => b.KnowledgeControlReason).CustomType<KnowledgeControlReason>().Default("0").Nullable();
            Map(e => e.ExamAreas);
            References(a => a.CachedMainCompanyMapped,
                                    "MainCompanyId").Cascade.SaveUpdate();
        }
    }
}
