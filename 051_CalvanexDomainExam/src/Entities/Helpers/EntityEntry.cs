namespace Calvanex.Domain.Exam.Entities.Helpers
{
    /// <summary>
    /// What is to happen to an entity loaded (or made) in a disconnected batch when the batch is
    /// written.
    /// </summary>
    public enum EntityState
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }

    /// <summary>
    /// An entity of a disconnected batch with its state: the batch's final writes insert the
    /// Added, update the Modified and delete the Deleted ones.
    /// </summary>
    public class EntityEntry<TEntity>
    {
        public TEntity Entity { get; set; }

        public EntityState State { get; set; }
    }
}
