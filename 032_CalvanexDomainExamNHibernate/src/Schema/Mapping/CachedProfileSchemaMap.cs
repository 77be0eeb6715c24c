/*
 * Maps cached profiles to CachedProfiles, holding scalar profile settings, some of them required.
 * Additional events and courses are linked through two separate join tables.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedProfileSchemaMap : ClassMap<CachedProfileSchema>
    {
        public CachedProfileSchemaMap()
        {
            Table("CachedProfiles");

            Id(pr => pr.Id).GeneratedBy.Identity();

            Map(pr => pr.Name).Not.Nullable();
            Map(pr => pr.CoursesHash);
            Map(pr => pr.AlternativeName);
            Map(pr => pr.ExamArea);
            Map(pr => pr.LastModified).Not.Nullable();
            Map(pr => pr.CourseLastReswitched);
            Map(pr => pr.Periodicity).Not.Nullable();
            Map(pr => pr.IsPreliminaryExamRequired).Not.Nullable();
            Map(e => e.FinalTestId);

            // Neither many-to-many sets a cascade, so linked events and courses must be saved
            // separately before the profile is flushed.
            HasManyToMany(pr => pr.AdditionalEventsMapped).Table("CachedProfileAdditionalEvents");
            HasManyToMany(pr => pr.CoursesMapped).Table("CachedProfileCourses");
        }
    }

}
