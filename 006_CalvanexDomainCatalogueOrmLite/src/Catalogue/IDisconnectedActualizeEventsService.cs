/*
 * Updates additional preparation events for one material, either through its own connection or
 * through a caller-supplied IDbConnection where node may be omitted.
 */
using System;
using System.Data;
using Calvanex.Domain.LearningCenter;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface IDisconnectedActualizeEventsService
    {
        PreparationAdditionalEvent[] UpdateAdditionalEventsUsingSelfConnection(Guid materialId, string node);

        PreparationAdditionalEvent[] UpdateAdditionalEventsUsingExternalConnection(IDbConnection db, Guid materialId, string node = null);
    }
}
