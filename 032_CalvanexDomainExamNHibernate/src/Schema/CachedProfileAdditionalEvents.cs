namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// A link of a cached profile to one of its cached additional events (a row of the link table, written after both sides are inserted).
    /// </summary>
    public class CachedProfileAdditionalEvents
    {
        public virtual int CachedProfileSchemaId { get; set; }

        public virtual int CachedAdditionalEventSchemaId { get; set; }
    }
}
