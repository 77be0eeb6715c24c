/*
 * Returns the cached placement record with a placement's name from an in-memory collection, or
 * creates one with that name, adds it and returns it, so repeated calls with the same name return
 * the same record.
 */
namespace Calvanex.Domain.Exam.NHibernate.Factories.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calvanex.Domain.Exam.NHibernate.Schema;
    using Calvanex.Domain.LearningCenter.Entities;

    /// <summary>Interacting with data source</summary>
    public class DisconnectedCachedPlacementFactory : IDisconnectedCachedPlacementFactory
    {
        /// <summary>Interacting with data source</summary>
        private readonly ICollection<CachedPlacementSchema> _cachedPlacementRepository;

        /// <summary>Initializes a new instance of the <see cref="DisconnectedCachedPlacementFactory"/> class.</summary>
        /// <param name="cachedPlacementRepository">Interacting with data source</param>
        public DisconnectedCachedPlacementFactory(ICollection<CachedPlacementSchema> cachedPlacementRepository)
        {
            _cachedPlacementRepository = cachedPlacementRepository;
        }

        /// <summary>Create or update placement</summary>
        /// <param name="placement">New reference</param>
        /// <returns>Entity</returns>
        public CachedPlacementSchema GetOrCreateCachedPlacement(Placement placement)
        {
            // Only the name is compared, with string equality, so names that differ in case or
            // spacing give separate records; the employee factory calls this only for placements
            // with a non-blank name.
            var placementSchema = _cachedPlacementRepository.FirstOrDefault(p => p.Name == placement.Name);

            if (placementSchema != null)
            {
                return placementSchema;
            }

            placementSchema = new CachedPlacementSchema()
                              {
                                  Id = default(global::System.Int32),
                                  Name = placement.Name
                              };
            // Adding the new record here lets the next call with the same name find it instead of
            // creating a duplicate.
            _cachedPlacementRepository.Add(placementSchema);

            return placementSchema;
        }
    }
}
