/*
 * Records update events: schema versions, software builds, catalogue and material updates, and
 * normative-test imports. Each event is written through an IDbConnection the caller supplies
 * instead of one the logger opens.
 */
using System;
using System.Data;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue
{
    public interface IAdoNetUpdateEventLogger
    {
        void LogSchemaUpdated(IDbConnection db, int catalogueSchemaVersion, int examSchemaVersion);

        void LogSoftwareUpdated(IDbConnection db, string versionName, int buildNumber);

        void LogCatalogueUpdated(IDbConnection db, MaterialType catalogueType, string catalogueHash, DateTime catalogueTimestamp);

        void LogMaterialUpdated(IDbConnection db, MaterialUpdateType updateType, int materialId);

        void LogNormativesTestImported(IDbConnection db, Entities.GeneratedFromNormativesUserMaterialBranch branch);
    }
}
