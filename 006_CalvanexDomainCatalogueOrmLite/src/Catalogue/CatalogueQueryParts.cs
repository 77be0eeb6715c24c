/*
 * Holds SQL text fragments that are concatenated into full queries for active materials, course
 * tasks, branches and user categories. Fragments with {0}, {1} or {2} are composite-format
 * templates whose values a caller inserts before running them; those with @nodeId and similar
 * names expect bound parameters. Static field initializers run in declaration order, so each
 * composed query must stay below the parts it uses. If it were moved above them, a part would
 * still be null and the concatenation would silently drop it.
 */
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public static class CatalogueQueryParts
    {
        public static readonly string MaterialsColumnsSelectPart =
            "SELECT DISTINCT"
            + " b.Id, b.UniqueId,"
            + " m.Code AS MaterialBranchCode,"
            + " m.Name,"
            + " b.Origin,"
            + " b.\"order\","
            + " b.ParentId,"
            + " m.CourseHasScorms,"
            + "  m.CourseHasDocuments,"
            + " m.CourseTicketsCount,"
            + " m.CourseQuestionsCount,"
            + " umc.IconFileName,"
            + " b.UserMaterialBranchCreatorNodeId,"
            + " b.UserMaterialBranchIsSharedGlobally,"
            + " b.UserMaterialBranchCategoryId,"
            + " m.FileName,"
            + " b.MaterialBranchArea"
            + ", m.IsQuestionnaire"
            + ", m.CourseSource "
            ;
        /// <summary>
        /// Materials is joined through the concrete material id of the on-node record, so each
        /// active assignment yields one material row. The category join is LEFT, so branches
        /// without a category stay in the result with a null IconFileName.
        /// </summary>
        public static readonly string MaterialsFromAndJoinsPart =
            "FROM Branches b"
            + " INNER JOIN ActiveMaterialsOnNodes amon ON amon.MaterialUniqueId = b.UniqueId"
            + " INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id"
            + " LEFT JOIN UserMaterialCategories umc ON b.UserMaterialBranchCategoryId = umc.id "
            ;
        /// <summary>
        /// Matches Materials on MaterialId against the branch unique id, so every Materials row
        /// sharing that id can match. There is no category join, so this part only suits select
        /// parts that read no umc columns, such as SelectCourseTaskPart.
        /// </summary>
        public static readonly string AllMaterialsFromAndJoinsPart =
            "FROM Branches b"
            + " INNER JOIN ActiveMaterialsOnNodes amon ON amon.MaterialUniqueId = b.UniqueId"
            + " INNER JOIN Materials m ON amon.MaterialUniqueId = m.MaterialId "
            ;
        public static readonly string MaterialsWhereBasePart =
            "WHERE amon.IsTurnedOn = true"
            + " AND b.Type <> 'ContainerBranch'"
            ;
        public static readonly string MaterialsBaseQuery =
            MaterialsColumnsSelectPart
            + MaterialsFromAndJoinsPart
            + MaterialsWhereBasePart;
        /// <summary>
        /// {0} is the catalogue type list and {1} the origin list; both are inserted raw inside IN
        /// (...), so the caller supplies ready list text such as 'Course','Training'. {2} is the
        /// node id and is used twice. Branches created as tags are excluded.
        /// </summary>
        public static readonly string WholeCatalogueActiveMaterialsQuery =
            MaterialsBaseQuery
            + " AND amon.NodeId = {2} AND ("
            + " b.Type = 'MaterialBranch'"
            + " OR b.UserMaterialBranchCreatorNodeId = {2}"
            + " OR b.UserMaterialBranchIsSharedGlobally = true) "
            + "AND (b.CreatedByUserMaterialBranchType IS NULL OR b.CreatedByUserMaterialBranchType != 'Tag') "
            + "AND b.CatalogueType in ({0})"
            + " AND b.Origin in ({1})"
            ;
        /// <summary>
        /// In SQL a comparison with NULL yields NULL, so materials whose IsQuestionnaire is NULL
        /// are dropped as well.
        /// </summary>
        public static readonly string NotQuestionnaireMaterial =  " AND m.IsQuestionnaire <> true";
        public static readonly string ActiveBriefingsQuery = WholeCatalogueActiveMaterialsQuery + " AND m.CourseHasScorms = true";

        /// <summary>
        /// Uses {1} because {0} is already the node id in
        /// PersonalCatalogueProviderAdditionalFilter, which precedes it in every query composed
        /// here.
        /// </summary>
        public static readonly string ByMaterialUniqueId = " AND amon.MaterialUniqueId IN ({1})";
        public static readonly string ByBranchId = " AND b.Id = {1}";
        public static readonly string PersonalCatalogueProviderAdditionalFilter =
            " AND amon.NodeId = {0} AND ("
            + " b.Type = 'MaterialBranch'"
            + " OR b.UserMaterialBranchCreatorNodeId = {0}"
            + " OR b.UserMaterialBranchIsSharedGlobally = true) "
            + "AND (b.CatalogueType = 'Course' OR b.CatalogueType = 'Training')";
        /// <summary>
        /// IsTraining and HasScorms are boolean expressions evaluated by the database; HasScorms is
        /// NULL when CourseHasScorms is NULL.
        /// </summary>
        public static readonly string SelectCourseTaskPart =
            "SELECT DISTINCT "
            + "b.Id AS BranchId, "
            + "b.UniqueId, "
            + "b.MaterialBranchArea AS Area, "
            + "m.Code, "
            + "m.Name, "
            + "m.CourseTicketsCount AS TicketsCount, "
            + "(b.CatalogueType = 'Training') as IsTraining, "
            + "(m.CourseHasScorms <> false) as HasScorms ";
        public static readonly string PersonalCatalogueActiveMaterialsQueryByMaterialUniqueId =
            MaterialsBaseQuery
            + PersonalCatalogueProviderAdditionalFilter
            + ByMaterialUniqueId;
        public static readonly string PersonalCatalogueActiveMaterialsQueryByBranchId =
            MaterialsBaseQuery
            + PersonalCatalogueProviderAdditionalFilter
            + ByBranchId;
        /// <summary>
        /// Format with {0} as the node id and {1} as the material unique id list.
        /// AllCourseTasksQuery differs only in its material join.
        /// </summary>
        public static readonly string ActiveCourseTasksQuery =
            SelectCourseTaskPart
            + MaterialsFromAndJoinsPart
            + MaterialsWhereBasePart
            + PersonalCatalogueProviderAdditionalFilter
            + ByMaterialUniqueId;
        public static readonly string AllCourseTasksQuery =
            SelectCourseTaskPart
            + AllMaterialsFromAndJoinsPart
            + MaterialsWhereBasePart
            + PersonalCatalogueProviderAdditionalFilter
            + ByMaterialUniqueId;
        /// <summary>
        /// Uses named parameters, not format placeholders. The unquoted lower-case names resolve
        /// like the mixed-case names elsewhere because PostgreSQL folds unquoted identifiers to
        /// lower case.
        /// </summary>
        public static readonly string BranchesByProfileOnNode =
            " SELECT b.id, b.\"name\"" +
            "    FROM branches b, activematerialsonnodes amon" +
            "   WHERE b.uniqueid  = amon.materialuniqueid" +
            "     AND amon.nodeid  = @nodeId" +
            "     AND b.profileid  = @profileid ";

        public static readonly string SelectUserMaterialCategories =
            "SELECT umc.id, umc.name, umc.parentid FROM usermaterialcategories umc WHERE umc.NodeId = {0}";

        /// <summary>
        /// "order" stays quoted because ORDER is a reserved word. A branch must match both the
        /// category name and the category id on the node.
        /// </summary>
        public static readonly string BranchesByUserCategoryOnNode =
           "SELECT DISTINCT" +
           " b.Id, b.UniqueId, b.Origin, b.\"order\", b.ParentId, b.usermaterialbranchcategoryid " +
           " FROM branches b" +
           " JOIN usermaterialcategories umc ON b.usermaterialbranchcategoryid  = umc.id" +
           " WHERE umc.nodeid = @nodeId" +
           "    AND b.name = @categoryName" +
           "    AND b.usermaterialbranchcategoryid = @categoryId";
    }
}
