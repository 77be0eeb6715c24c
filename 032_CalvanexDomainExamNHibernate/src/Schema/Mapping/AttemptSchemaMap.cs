/*
 * Maps the attempt entity onto the Attempts table as the root of a table-per-hierarchy mapping,
 * where the AttemptType column picks the subclass for each row. The settings component is stored
 * as columns of the same table, and saving an attempt cascades saves and updates to its site,
 * group, course, employee and tasks, but not deletes. Index names shared across several Map calls
 * make schema generation build composite indexes.
 */
using System;
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class AttemptSchemaMap : ClassMap<AttemptSchema>
    {
        public AttemptSchemaMap()
        {
            Table(@"Attempts");

            // Ids are assigned, so the caller must set Id before saving; NHibernate does not
            // generate it.
            Id(a => a.Id).GeneratedBy.Assigned();

            Map(a => a.IsDeleted).Index(@"Index__Attempts__IsDeleted").Index(@"Index__Attempts__LastFinishedCoursesByProfile")
                .Not.Nullable();
            Map(a => a.IsFinished).Not.Nullable().Index(@"Index__Attempts__GetLastAttempt").Index(@"Index__Attempts__LastFinishedCoursesByProfile");
            // The discriminator owns the AttemptType column, so this read-only property must not
            // insert or update it too, or NHibernate would write the column twice.
            Map(a => a.AttemptTypeMapped).Column("AttemptType").CustomType<AttemptType>().Not.Insert().Not.Update().Index(@"Index__Attempts__GetLastAttempt").Index(@"Index__Attempts__LastFinishedCoursesByProfile");
            Map(a => a.StartTime).Not.Nullable();
            Map(a => a.FinishTime);
            Map(a => a.MistakesCount);
            Map(a => a.LastProtocolNumber);
            Map(a => a.RegistryNumber);
            Map(a => a.IpAddress);
            Map(a => a.TasksCount).Not.Nullable();
            Map(a => a.ConcreteEmployeeId).Not.Nullable().Index(@"Index__Attempts__GoncreteEmployeeId").Index(@"Index__Attempts__GetLastAttempt");
            References(a => a.SiteMapped).Column(@"SiteId").Cascade.SaveUpdate();
            References(a => a.GroupMapped).Column(@"GroupId").Cascade.SaveUpdate();
            References(a => a.TestMapped).Column(@"CourseId").Cascade.SaveUpdate();
            References(a => a.EmployeeMapped).Column(@"EmployeeId").Cascade.SaveUpdate();
            // The foreign key lives on the task rows, so the AttemptId column is set on the tasks.
            HasMany(a => a.TasksMapped).KeyColumn(@"AttemptId").Cascade.SaveUpdate();
            Component(a => a.Settings, c =>
            {
                    c.Map(a => a.RegistrationType).CustomType<RegistrationType>().Not.Nullable();
                    c.Map(a => a.LoginType).Not.Nullable().CustomType<LoginType>();
                    c.Map(m => m.AllowNavigateQuestions).Not.Nullable();
                    c.Map(m => m.ShuffleAnswers).Not.Nullable();
                    c.Map(m => m.TimeMode).CustomType<ExamTimeLimit>();
                    c.Map(m => m.TimeLimit);
                    c.Map(m => m.EnableProctoring);
                    c.Map(m => m.ProctoringSystemUrl);
                    c.Map(m => m.ProctoringResultApiUrl);
                    c.Map(m => m.ProctoringTemplate);
                    c.Map(m => m.ProctoringTags);
                    c.Map(m => m.ExamPhotoFixation);
                    c.Map(m => m.FinishProfilesAfterProctoringResultReceived);
            });
            // Subclass maps such as PrepareOnCourseAttemptSchemaMap give the integer value, such
            // as 4, that a row holds here.
            DiscriminateSubClassesOnColumn("AttemptType").SqlType("integer");
        }
    }
}
