/*
 * Applies a change set to a disconnected-entity repository. A caller-supplied equality comparer
 * decides which items count as the same.
 */
using System.Collections.Generic;
using System.Linq;

namespace JALNOTIX.Core.Data.Extensions
{
    public static class DisconnectedEntitiesRepositoryExtensions
    {
        public static void DeleteAndInsertWithIntersection<TEntity, TRepository>(this TRepository repository, ICollection<TEntity> toInsert, ICollection<TEntity> toDelete, IEqualityComparer<TEntity> qComparer)
            where TRepository : IDisconnectedEntityRepositoryWithInsert<TEntity>, IDisconnectedEntityRepositoryWithRemove<TEntity>
        {
            // Items found in both collections are left alone. With toDelete {A, B} and toInsert
            // {B, C}, only A is removed and only C is inserted.
            repository.Remove(toDelete.Except(toInsert, qComparer).ToArray());
            repository.Insert(toInsert.Except(toDelete, qComparer).ToArray());
        }

        public static void OnlyInsertNew<TEntity, TRepository>(this TRepository repository, ICollection<TEntity> toInsert, ICollection<TEntity> existing, IEqualityComparer<TEntity> qComparer)
            where TRepository : IDisconnectedEntityRepositoryWithInsert<TEntity>, IDisconnectedEntityRepositoryWithRemove<TEntity>
        {
            // Only items not already in existing, by the comparer, are inserted, and Except also
            // drops duplicates within toInsert.
            repository.Insert(toInsert.Except(existing, qComparer).ToArray());
        }
    }
}
