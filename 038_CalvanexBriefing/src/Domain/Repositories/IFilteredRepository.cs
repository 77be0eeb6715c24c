/*
 * Returns entities filtered by name and by profession, subdivision and work shift, given either as
 * single ids or as arrays of subdivision and work shift ids.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
    public interface IFilteredRepository<TEntity>
    {
        ICollection<TEntity> GetAllFilteredBy(string fullName, int? professionId, int? subdivisionId, int? workShiftId);
        ICollection<TEntity> GetAllFilteredBySubdivisions(string fullName, int? professionId, int[] subdivisionsIds, int[] workShiftIds);
    }
}
