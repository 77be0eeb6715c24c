using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// represents directory repository - repository, that doesn't exists in object form, but just there to provide Lookups - places, cities and so on
    /// </summary>
    public interface IDirectoryRepository<TEntity, TId> : IRepository<TEntity, TId>, 
        IInsertableRepository<TEntity, TId>, 
        IEntityProvider<TEntity, TId>
    {
        /// <summary>
        /// returns set of all TEntities by specified filter
        /// </summary>
        IEnumerable<TEntity> Lookup(string filter);

        void Rename(TId id, string name);

        /// <summary>
        /// gets an enity by name or creates it if neccessary.
        /// </summary>
        /// <param name="name"> a name is equals an argument.</param>
        TEntity GetOrCreate(string name);

        /// <summary>
        /// sortBy is a plain string, so only the implementation can reject an unknown column name.
        /// </summary>
        EntitiesPage<TEntity> GetSortedPage(int pageSize, int pageNumber, string sortBy, bool descending);

        int GetAllActiveCount();
    }
}
