/*
 * Records update events as rows of the UpdateEvent table through OrmLite: schema, software,
 * catalogue, material and normatives-test import. Each event kind has two overloads. One opens a
 * connection from the injected factory, delegates, and disposes the connection after the single
 * insert. The other writes through a connection the caller supplies, so the insert can share that
 * caller's connection. Every row is stamped with local DateTime.Now and fills only the columns
 * that belong to its event kind.
 */
using System;
using System.Data;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class OrmLiteUpdateEventLogger : IUpdateEventLogger, IAdoNetUpdateEventLogger
    {
        /// <summary>
        /// Used only by the overloads that get no connection; each of their calls opens and
        /// disposes its own connection.
        /// </summary>
        private readonly IDbConnectionFactory _connectionFactory;

        public OrmLiteUpdateEventLogger(IDbConnectionFactory connectionFactory)
        {
            if (connectionFactory == null)
                throw new ArgumentNullException("connectionFactory");

            _connectionFactory = connectionFactory;
        }

        public void LogSchemaUpdated(int catalogueSchemaVersion, int examSchemaVersion)
        {
            using (var db = _connectionFactory.OpenDbConnection())
                LogSchemaUpdated(db, catalogueSchemaVersion, examSchemaVersion);
        }

        public void LogSoftwareUpdated(string versionName, int buildNumber)
        {
            if (string.IsNullOrWhiteSpace(versionName))
                throw new ArgumentException("versionName must contain non-empty value");

            using (var db = _connectionFactory.OpenDbConnection())
                LogSoftwareUpdated(db, versionName, buildNumber);
        }

        public void LogCatalogueUpdated(MaterialType catalogueType, string catalogueHash, DateTime catalogueTimestamp)
        {
            // Only Course and Normative catalogues are accepted, and any other MaterialType is
            // rejected before a connection is opened.
            if (catalogueType != MaterialType.Course && catalogueType != MaterialType.Normative)
                throw new ArgumentException("Only one of Course or Normative values are required for catalogueType");

            if (string.IsNullOrWhiteSpace(catalogueHash))
                throw new ArgumentException("catalogueHash must contain non-empty value");

            using (var db = _connectionFactory.OpenDbConnection())
                LogCatalogueUpdated(db, catalogueType, catalogueHash, catalogueTimestamp);
        }

        public void LogMaterialUpdated(MaterialUpdateType updateType, MaterialBase material)
        {
            // Only the material's Id is stored, so the material is dereferenced here and must not
            // be null.
            if (material == null)
                throw new ArgumentNullException("material");

            using (var db = _connectionFactory.OpenDbConnection())
                LogMaterialUpdated(db, updateType, material.Id);
        }

        public void LogNormativesTestImported(GeneratedFromNormativesUserMaterialBranch branch)
        {
            if (branch == null)
                throw new ArgumentNullException("branch");

            using (var db = _connectionFactory.OpenDbConnection())
                LogNormativesTestImported(db, branch);
        }

        /// <summary>
        /// These overloads leave the connection's lifetime to the caller and never dispose it. One
        /// row holds both versions, so catalogue 12 and exam 4 become a single DatabaseSchema
        /// event.
        /// </summary>
        public void LogSchemaUpdated(IDbConnection db, int catalogueSchemaVersion, int examSchemaVersion)
        {
            db.Insert(new UpdateEvent
            {
                EventTimestamp = DateTime.Now,
                UpdateType = UpdateType.DatabaseSchema,
                DatabaseSchemaUpdateEventCatalogueSchemaVersion = catalogueSchemaVersion,
                DatabaseSchemaUpdateEventExamSchemaVersion = examSchemaVersion
            });
        }

        public void LogSoftwareUpdated(IDbConnection db, string versionName, int buildNumber)
        {
            // The check is repeated here because callers of this overload skip the one in the
            // connection-opening overload.
            if (string.IsNullOrWhiteSpace(versionName))
                throw new ArgumentException("versionName must contain non-empty value");
            db.Insert(new UpdateEvent
            {
                EventTimestamp = DateTime.Now,
                UpdateType = UpdateType.Software,
                SoftwareUpdateEventVersionName = versionName,
                SoftwareUpdateEventBuildNumber = buildNumber
            });
        }

        public void LogCatalogueUpdated(IDbConnection db, MaterialType catalogueType, string catalogueHash,
            DateTime catalogueTimestamp)
        {
            // These are the same checks as the connection-opening overload, because this overload
            // may also be called directly.
            if (catalogueType != MaterialType.Course && catalogueType != MaterialType.Normative)
                throw new ArgumentException("Only one of Course or Normative values are required for catalogueType");

            if (string.IsNullOrWhiteSpace(catalogueHash))
                throw new ArgumentException("catalogueHash must contain non-empty value");

            db.Insert(new UpdateEvent
            {
                EventTimestamp = DateTime.Now,
                UpdateType = UpdateType.Catalogue,
                CatalogueUpdateEventCatalogueHash = catalogueHash,
                CatalogueUpdateEventCatalogueTimestamp = catalogueTimestamp,
                CatalogueUpdateEventCatalogueType = catalogueType
            });
        }

        public void LogMaterialUpdated(IDbConnection db, MaterialUpdateType updateType, int materialId)
        {
            // The MaterialUpdateType is stored next to the material id, so a reader can tell what
            // happened to that material.
            db.Insert(new UpdateEvent
            {
                EventTimestamp = DateTime.Now, UpdateType = UpdateType.Material, MaterialsUpdateEventMaterialId = materialId,
                MaterialsUpdateEventMaterialUpdateType = updateType
            });
        }

        /// <summary>
        /// Stores the excerpt's id and name together with the branch's id and name. This overload
        /// does not check branch or branch.Excerpt for null.
        /// </summary>
        public void LogNormativesTestImported(IDbConnection db, GeneratedFromNormativesUserMaterialBranch branch)
        {
            db.Insert(new UpdateEvent
            {
                EventTimestamp = DateTime.Now,
                UpdateType = UpdateType.Excerpt,
                ExcerptUpdateEventExcerptId = branch.Excerpt.Id,
                ExcerptUpdateEventExcerptName = branch.Excerpt.Name,
                ExcerptUpdateEventGeneratedFromNormativesMaterialBranchId = branch.Id,
                ExcerptUpdateEventGeneratedFromNormativesMaterialBranchName = branch.Name
            });
        }
    }
}
