namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// A link of a cached employee to one of his cached positions (a row of the link table, written after both sides are inserted).
    /// </summary>
    public class CachedEmployeeCachedEmployeePositions
    {
        public virtual int EmployeeId { get; set; }

        public virtual int PositionsId { get; set; }
    }
}
