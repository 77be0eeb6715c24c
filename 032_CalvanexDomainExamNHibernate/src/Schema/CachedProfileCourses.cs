namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// A link of a cached profile to one of its cached courses (a row of the link table, written after both sides are inserted).
    /// </summary>
    public class CachedProfileCourses
    {
        public virtual int CachedProfileSchemaId { get; set; }

        public virtual int CachedCourseSchemaId { get; set; }
    }
}
