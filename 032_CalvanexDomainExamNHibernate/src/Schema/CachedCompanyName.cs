namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// A cached company's id and name, as the company lookups list them.
    /// </summary>
    public class CachedCompanyName
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
