/*
 * Declares repository calls that pass a version along with the id, and the entity contract giving
 * Id and a Timestamp typed as that version.
 */
namespace Calvanex.Domain.Common
{
    /// <summary>
    /// Репозиторий, поддерживающий оптимистическую блокировку
    /// </summary>
    /// <typeparam name="TEntity">Тип сущности</typeparam>
    public interface IOptimisticLockedRepository<TEntity, TId, TVersion> : IInsertableRepository<TEntity, TId>, IEntityProvider<TEntity, TId>
        where TEntity : IOptimisticLocked<TId, TVersion>
    {
        void DeleteByIdAndVersion(TId id, TVersion version);

        /// <summary>
        /// Takes the base contract rather than TEntity, so any object with matching Id and
        /// Timestamp types qualifies.
        /// </summary>
        void DeleteGivenVersion(IOptimisticLocked<TId, TVersion> entity);

        void UpdateGivenVersion(TEntity entity);
    }

    public interface IOptimisticLocked<TId, TVersion>
    {
        TId Id { get; set; }
        TVersion Timestamp { get; set; }
    }
}
