/*
 * Returns active placements as a query, so callers can add filters before it runs.
 */
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    public interface IPlacementService
    {
        IQueryable<Placement> GetActive();
    }
}
