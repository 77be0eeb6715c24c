/*
 * Records update events: new schema versions, a software version and build number, a catalogue of
 * a given type with its hash and timestamp, a material added or replaced, and an imported
 * normatives test branch.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue
{
    public interface IUpdateEventLogger
    {
        void LogSchemaUpdated(int catalogueSchemaVersion, int examSchemaVersion);
        void LogSoftwareUpdated(string versionName, int buildNumber);
        void LogCatalogueUpdated(MaterialType catalogueType, string catalogueHash, DateTime catalogueTimestamp);
        void LogMaterialUpdated(MaterialUpdateType updateType, MaterialBase material);
        void LogNormativesTestImported(GeneratedFromNormativesUserMaterialBranch branch);
    }
}
