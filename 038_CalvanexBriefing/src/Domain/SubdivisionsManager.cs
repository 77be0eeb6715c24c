/*
 * Converts an entity's Subdivision collection to and from delimited name strings. The names are
 * sorted and joined with "#" for storage or with ", " for CSV. UpdateSubdivisions splits a "#"
 * string and rebuilds the collection from the repository entries whose names match.
 */
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain
{
    public class SubdivisionsManager<TEntity> : ISubdivisionsManager<TEntity> where TEntity : class, IEntityWithSubdivisions
    {
        public string SubdivisionsDelimiter { get { return "#"; } }
        public string SubdivisionsDelimiterForCSV { get { return ", "; } }

        public string JoinSubdivisionsByDelimiter(TEntity entity)
        {
            // Sorting makes the output independent of the collection's order, so {"B","A"} gives
            // "A#B".
            return string.Join(SubdivisionsDelimiter, entity.Subdivisions.Select(e => e.Name).OrderBy(s => s).ToList());
        }

        public string JoinSubdivisionsByDelimiterForCSV(TEntity entity)
        {
            return string.Join(SubdivisionsDelimiterForCSV, entity.Subdivisions.Select(e => e.Name).OrderBy(s => s).ToList());
        }

        public string[] SplitSubdivisionStringIntoArray(string subdivisions)
        {
            // RemoveEmptyEntries drops blank pieces, so "A##B#" becomes ["A","B"].
            return subdivisions.Split(new[] { SubdivisionsDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public void UpdateSubdivisions(TEntity entity, string subdivisions, IRepository<Subdivision, int> subdivisionsRepository)
        {
            // A null or whitespace string gives an empty array, which clears every subdivision.
            var subdivisionsArray = string.IsNullOrWhiteSpace(subdivisions) ? new string[] { } : SplitSubdivisionStringIntoArray(subdivisions);

            entity.Subdivisions = new System.Collections.ObjectModel.Collection<Subdivision>();
            // The repository is iterated once, so each entry is added at most once even if its
            // name repeats, and names with no repository match are silently dropped.
            foreach (var subdivision in subdivisionsRepository.Where(s => subdivisionsArray.Contains(s.Name)))
            {
                entity.Subdivisions.Add(subdivision);
            }
        }
    }
}
