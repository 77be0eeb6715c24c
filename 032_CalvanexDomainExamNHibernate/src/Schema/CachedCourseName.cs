namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// A cached course's id, code and name, as the course lookups list them.
    /// </summary>
    public class CachedCourseName
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
