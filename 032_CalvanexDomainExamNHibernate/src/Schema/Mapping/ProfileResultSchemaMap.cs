/*
 * Maps profile results to ProfileResults, storing status flags, dates, protocol data, and employee
 * and profile ids. Optional references to a profile, an employee and a group are cascaded on save.
 * Attempts are linked through the ProfileResultAttempts join table. Additional event results point
 * back to the result through their ProfileResultId column.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class ProfileResultSchemaMap : ClassMap<ProfileResultSchema>
    {
        public ProfileResultSchemaMap()
        {
            Table("ProfileResults");

            Id(pr => pr.Id).GeneratedBy.Identity();

            Map(pr => pr.IsTemporary).Not.Nullable();
            Map(pr => pr.IsDeleted).Not.Nullable();
            Map(pr => pr.IsClosed).Not.Nullable();
            Map(pr => pr.NotApprovedByProctoring).Nullable();
            Map(pr => pr.AttemptsScores).Nullable();
            Map(pr => pr.Timestamp).Not.Nullable();
            Map(pr => pr.NextDate);
            Map(pr => pr.DatePassed);
            Map(pr => pr.PreviousDate);
            Map(pr => pr.ConcreteEmployeeId).Not.Nullable();
            Map(pr => pr.ConcreteProfileId).Not.Nullable();
            Map(pr => pr.ProtocolPath).Nullable();
            Map(pr => pr.ProtocolNumber).Nullable();
            Map(pr => pr.LastResult4Course).Nullable();
            Map(pr => pr.ManualFinish).Not.Nullable();
            Map(pr => pr.IsPassed).Nullable();
            // The nullable enum type lets a missing reason be stored as null instead of being
            // forced to a member value.
            Map(pr => pr.KnowledgeControlReason).CustomType<KnowledgeControlReason?>().Nullable();
            // The "0" default applies only to the generated column definition, while the mapped
            // value is still always written.
            Map(pr => pr.ExamType).CustomType<ProfileExamType>().Default("0").Not.Nullable();

            References(pr => pr.ProfileMapped,
                       "ProfileId").Nullable().Cascade.SaveUpdate();
            References(pr => pr.EmployeeMapped,
                       "EmployeeId").Nullable().Cascade.SaveUpdate();
            References(a => a.GroupMapped,
                      "GroupId").Nullable().Cascade.SaveUpdate();

            // ChildWhere is added to the SQL that loads attempts, so join rows whose attempt has
            // AttemptType 6 stay in the table but never appear in this collection.
            HasManyToMany(pr => pr.AttemptsMapped).ChildWhere("AttemptType <> 6").Table("ProfileResultAttempts");
            // The collection is not inverse, so after saving, NHibernate also sets each child's
            // ProfileResultId from this side; SaveUpdate saves new children along with the result.
            HasMany(q => q.AdditionalEventResultsMapped).KeyColumn("ProfileResultId").Cascade.SaveUpdate();
        }
    }
}
