/*
 * Maps a cached list of courses for one employee to CachedCoursesLists, with a required employee
 * reference that is cascaded on save and courses kept in a join table.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedCoursesListSchemaMap : ClassMap<CachedCoursesListSchema>
    {
        public CachedCoursesListSchemaMap()
        {
            Table("CachedCoursesLists");

            Id(cl => cl.Id).GeneratedBy.Identity();
            Map(cl => cl.Timestamp).Not.Nullable();
            Map(cl => cl.ConcreteEmployeeId).Not.Nullable();

            References(cl => cl.EmployeeMapped,
                       "CachedEmployeeId").Not.Nullable().Cascade.SaveUpdate();

            // No cascade is set, so the courses must already be persistent when the list is
            // flushed.
            HasManyToMany(cl => cl.CoursesMapped).Table("CachedCoursesListCourses");
        }
    }
}
