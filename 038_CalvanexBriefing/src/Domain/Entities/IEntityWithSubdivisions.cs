/*
 * Marks entities that carry a settable collection of subdivisions.
 */
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.Entities
{
    public interface IEntityWithSubdivisions
    {
        ICollection<Subdivision> Subdivisions { get; set; } 
    }
}
