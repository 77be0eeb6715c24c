/*
 * Switches which concrete material is active for a node and catalogue type, and lists materials
 * together with that active state. Switch looks up the material by id and type and folds
 * PersonalGeneratedExam into Course. It then either points the node's ActiveMaterialsOnNodes row
 * at the concrete id or clears its IsTurnedOn flag. On activation it also copies the material's
 * name, code and issue date onto the node's own personal branch. GetAllWithState builds a raw SQL
 * select that left-joins Materials to the active rows for the node and limits courses by branch
 * visibility. It then maps each row through delegates the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.OrmLite;
using BranchOrigin = Calvanex.Domain.Catalogue.CourseSource;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    internal static class MaterialUtils
    {
        public const string EntityFilter = "amon.NodeId = @nodeId AND amon.CatalogueType = @materialType ";

        /// <summary>
        /// This join does not filter on node or catalogue type, so callers must append those
        /// conditions themselves.
        /// </summary>
        private const string SelectWithStateFromPart = "FROM Materials m LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON amon.ConcreteMaterialId = m.Id AND amon.IsTurnedOn = true";

        /// <summary>
        /// The node and type conditions sit in the ON clause, so a material with no active row is
        /// still returned, with null amon columns. The inner join to Branches drops any material
        /// whose MaterialId matches no branch UniqueId.
        /// </summary>
        private const string SelectAvailableCoursesWithStateFromPart =
            @"FROM Materials m LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON amon.ConcreteMaterialId = m.Id AND amon.IsTurnedOn = true AND amon.NodeId = @nodeId AND amon.CatalogueType = @materialType INNER JOIN Branches b ON b.UniqueId = m.MaterialId ";

        /// <summary>
        /// Throws InvalidOperationException when no material has this id with this type name. The
        /// returned result carries the type after remapping, so a generated exam is reported as
        /// Course.
        /// </summary>
        public static SwitchMaterialResult Switch(this IDbConnection db, MaterialType type, Guid nodeId, int id, bool isTurnedOn)
        {
            var material = db.SelectParam<GetMaterialUniqueIdDto>(a => a.Id == id && a.MaterialType == type.ToString()).FirstOrDefault();

            if (material == null)
            {
                throw new InvalidOperationException("Course #" + id + " wasn't found");
            }

            // The lookup above uses the original type, but active rows for generated exams are
            // stored and changed under Course. For example, exam 7 is found as
            // PersonalGeneratedExam and is then switched as Course.
            if (type == MaterialType.PersonalGeneratedExam)
            {
                type = MaterialType.Course;
            }

            if (isTurnedOn)
            {
                var uniqueId = material.MaterialId;
                // There is at most one active row per unique material, node and type. Turning on
                // another concrete version of the same unique material repoints that row instead
                // of adding a second one.
                if (db.Count<ActiveMaterialOnNode>(a => a.MaterialUniqueId == uniqueId && a.NodeId == nodeId && a.CatalogueType == type) > 0)
                {
                    db.Update<ActiveMaterialOnNode>(
                        new UpdateActiveMaterialOnNodeDto
                        {
                            ConcreteMaterialId = id,
                            IsTurnedOn = true
                        },
                        a => a.MaterialUniqueId == uniqueId && a.NodeId == nodeId && a.CatalogueType == type);
                }
                else
                {
                    db.Insert(new ActiveMaterialOnNode
                    {
                        CatalogueType = type,
                        NodeId = nodeId,
                        IsTurnedOn = true,
                        MaterialUniqueId = uniqueId,
                        ConcreteMaterialId = id
                    });
                }

                // Update the branch data up with the course data if needed.
                SwitchBranchDataIfNeeded(db, id, nodeId);
            }
            else
            {
                // Turning off matches the concrete id, so it changes nothing unless this version
                // is the one currently pointed to. The row stays with IsTurnedOn false, so a later
                // activation updates it instead of inserting.
                db.Update<ActiveMaterialOnNode>(new { IsTurnedOn = false },
                    a => a.ConcreteMaterialId == id && a.NodeId == nodeId && a.CatalogueType == type);
            }

            return new SwitchMaterialResult
            {
                IsTurnedOn = isTurnedOn,
                MaterialType = type,
                MaterialUniqueId = material.MaterialId,
                NodeId = nodeId
            };
        }

        /// <summary>
        /// fieldsList is raw SQL columns over the m and amon aliases, plus b for Course and
        /// PersonalGeneratedExam. Because Select is deferred, mapper and existChecker run only when
        /// the result is enumerated.
        /// </summary>
        public static IEnumerable<MaterialState<TMaterial>> GetAllWithState<TDto, TMaterial>(this IDbConnection db, string fieldsList, Guid nodeId, MaterialType materialType, Func<TDto, TMaterial> mapper, Func<TDto, bool> existChecker, string wherePart = null)
            where TDto : IMaterialStateDto
            where TMaterial : MaterialBase
        {
            // Makes sure a separator comes before the IsActive column: "m.Id, m.Name" becomes
            // "m.Id, m.Name, ".
            if (!fieldsList.EndsWith(","))
                fieldsList += ", ";

            var fromPart = materialType == MaterialType.Course ? SelectAvailableCoursesWithStateFromPart : "FROM Materials m LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON amon.ConcreteMaterialId = m.Id AND amon.IsTurnedOn = true AND amon.NodeId = @nodeId AND amon.CatalogueType = @materialType ";

            // Generated exams are joined to active rows recorded under Course, matching Switch.
            // Course is written into the SQL as a literal because @materialType still carries the
            // exam type for the WHERE on m.MaterialType.
            if (materialType == MaterialType.PersonalGeneratedExam)
                fromPart = string.Format("{0} AND amon.NodeId = @nodeId AND amon.CatalogueType = '{1}' INNER JOIN Branches b ON b.UniqueId = m.MaterialId ", SelectWithStateFromPart, MaterialType.Course);

            // Materials whose source is GeneratedFromTag are excluded for every type.
            var materialTypeFilter = "WHERE m.MaterialType = @materialType AND m.coursesource != 'GeneratedFromTag' ";

            // Only commercial branches, branches created by this node, or branches shared globally
            // are visible.
            if (materialType == MaterialType.Course || materialType == MaterialType.PersonalGeneratedExam)
                materialTypeFilter += " AND (b.Origin = 'Commercial' OR b.UserMaterialBranchCreatorNodeId = @nodeId OR b.UserMaterialBranchIsSharedGlobally = true)";

            // wherePart is raw SQL joined with AND. It may use @nodeId and @materialType.
            if (!String.IsNullOrEmpty(wherePart))
            {
                materialTypeFilter += " AND " + wherePart;
            }

            // IsActive is true exactly when the left join found an active row for the node.
            var query = "SELECT " + fieldsList + "(amon.Id IS NOT NULL) AS IsActive " + fromPart + materialTypeFilter;

            return db.Query<TDto>(query, new {nodeId, materialType = materialType.ToString()}).
                Select(o =>
                    new MaterialState<TMaterial>
                        {
                            Material = mapper(o),
                            IsActive = o.IsActive,
                            FileExists = existChecker(o)
                        });
        }

        /// <summary>
        /// Copies Name, Code (as MaterialBranchCode) and DateIssued onto the branch with this
        /// material's unique id, but only if that branch has Personal origin and was created by
        /// this node. It does nothing when the course id is not found.
        /// </summary>
        private static void SwitchBranchDataIfNeeded(IDbConnection db, int courseId, Guid nodeId)
        {
            var material = db.Select<Material>(e => e.Id == courseId).FirstOrDefault();
            if (material != null)
            {
                db.Update<Branch>(new { material.Name, MaterialBranchCode = material.Code, material.DateIssued },
                    b => b.UniqueId == material.MaterialId && b.UserMaterialBranchCreatorNodeId == nodeId &&
                                          b.Origin == BranchOrigin.Personal);
            }
        }
    }
}
