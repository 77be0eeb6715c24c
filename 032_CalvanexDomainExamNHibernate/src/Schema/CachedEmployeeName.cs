namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// A cached employee's id and full name, as the employee lookups list them.
    /// </summary>
    public class CachedEmployeeName
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
