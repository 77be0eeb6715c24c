/*
 * Turns an entity's subdivisions into delimited strings and back, with separate delimiters for
 * display and CSV. It also updates an entity's subdivisions from such a string through a
 * subdivision repository.
 */
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain
{
    public interface ISubdivisionsManager<TEntity> where TEntity : class, IEntityWithSubdivisions
    {
        string SubdivisionsDelimiter { get; }

        string SubdivisionsDelimiterForCSV { get; }

        string JoinSubdivisionsByDelimiter(TEntity entity);

        string JoinSubdivisionsByDelimiterForCSV(TEntity entity);

        string[] SplitSubdivisionStringIntoArray(string subdivisions);

        void UpdateSubdivisions(TEntity entity, string subdivisions, IRepository<Subdivision, int> subdivisionsRepository);
    }
}
