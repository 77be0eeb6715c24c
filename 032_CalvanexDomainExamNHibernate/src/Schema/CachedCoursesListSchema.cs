/*
 * Stores a cached courses list with an int key and keeps its courses and employee as concrete
 * schema types. The base Courses and Employee properties are overridden to return those stored
 * objects, so code that reads the base type sees exactly what was loaded.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.Entities;


namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedCoursesListSchema : CachedCoursesList, IEntity<int>
    {
        public CachedCoursesListSchema()
        {
            // The list starts empty so a new instance can take courses before any load.
            CoursesMapped = new List<CachedCourseSchema>();
        }

        public virtual int Id { get; set; }
        public virtual IList<CachedCourseSchema> CoursesMapped { get; set; }

        public override IEnumerable<CachedCourse> Courses
        {
            get
            {
                return CoursesMapped;
            }
        }

        public virtual CachedEmployeeSchema EmployeeMapped { get; set;   }
        public override CachedEmployee Employee
        {
            get
            {
                return EmployeeMapped;
            }
        }
        #region IEntity

        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion IEntity        
    }
}
