namespace Calvanex.Domain.Common
{
    /// <summary>
    /// Предоставляет базовый интерфейс для репозиториев
    /// </summary>
    public interface IRepository<TEntity, TId> : IInsertableRepository<TEntity, TId>, IEntityProvider<TEntity, TId>
    {
        /// <summary>
        /// Удаляет запись сущности из репозитория
        /// </summary>
        void DeleteById(TId id);

        /// <summary>
        /// Обновляет запись сущности репозитория
        /// </summary>
        void Update(TEntity entity);
    }
}
