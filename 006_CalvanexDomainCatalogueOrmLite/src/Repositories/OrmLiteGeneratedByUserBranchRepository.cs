/*
 * Stores and queries course branches that users generate on the current node, using PostgreSQL
 * through OrmLite plus course files under the configured courses folder. Listing and single-row
 * reads run hand-written SQL that computes a numeric Status and, for single reads, a SourceName
 * for each branch; String.Format puts the node's schema name into each {0} before the SQL runs.
 * Include and the full Update write the branch row and its per-material percent rows in one
 * serializable transaction, shaped by the MaterialCourseType. GenerateTickets holds a static
 * per-branch lock while the test generator builds a course. It then points the active-material row
 * at that course, records the part checksums and versions that the Status SQL later compares,
 * removes older material versions and their files, and moves the branch under its category's
 * sub-branch.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses;
using Calvanex.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    using System.Data;
    using Entities;
    using Entities.Filters;
    using Entities.Pseudo;
    using Common;
    using Common.Nodes;
    using Dto;
    using Lazy;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Data;
    using Schema;
    using ServiceStack.OrmLite;
    using Node = Calvanex.Domain.Common.Nodes.Node;
    using UserMaterialCategory = Calvanex.Domain.Catalogue.Entities.UserMaterialCategory;
    using BranchType = OrmLite.BranchType;

    /// <summary>
    /// The listing and single-branch queries only return branches whose creator node is the current
    /// NodeData.Id. The base class gets the DTO type twice as its second and third type arguments.
    /// </summary>
    public class OrmLiteGeneratedByUserBranchRepository :
        OrmLiteCategorizedUserMaterialBranchRepository
        <GeneratedByUserMaterialBranch, GeneratedByUserMaterialBranchDto, GeneratedByUserMaterialBranchDto>,
        IGeneratedByUserBranchRepository
    {
        #region Private consts

        /// <summary>
        /// Computes the numeric Status column. The WHEN branches are tried in order, so a Tag
        /// branch is 0 before anything else is checked, and a branch with no concrete file on this
        /// node is 2 before the freshness checks run. Example: a Profile branch that has a file,
        /// whose profile's course list no longer matches its percent rows and whose profile changed
        /// after lastupdate, gets 5 even when its parts are current. The same text appears inline
        /// in SelectAllByTypeQuery and SelectByIdQuery.
        /// </summary>
        private const string SelectStatusSection =
            @"
(
SELECT CASE 
            WHEN b.CreatedByUserMaterialBranchType = 'Tag' THEN 0
            WHEN m.filename IS NULL THEN 2
            WHEN SourseChanged.c AND b.CreatedByUserMaterialBranchType = 'Profile' THEN 5
			WHEN IsActual.c AND amon.id IS NULL THEN 2
		    WHEN IsActual.c AND amon.IsTurnedOn THEN 0
		    WHEN IsActual.c AND amon.IsTurnedOn = false THEN 4
		    ELSE 1 
	   END
FROM
	(
	    SELECT CASE WHEN count(*) = 0 THEN FALSE ELSE TRUE END AS c
	    FROM ""{0}"".profile p
        JOIN
            (   
                SELECT b.profileid AS id
                FROM
                    (
                        SELECT p.materialid, pr.changeincoursesdate
                        FROM ""{0}"".profilecourse p
                        LEFT JOIN branches bb ON p.materialid = bb.uniqueid
                        LEFT JOIN ""{0}"".profile pr ON p.profileid = pr.Id
                        WHERE
                            p.profileid = b.profileid
                            AND bb.cataloguetype = 'Course'
                            AND (bb.createdbyusermaterialbranchtype IS NULL
                                OR bb.createdbyusermaterialbranchtype != 'Profile'
                                OR (bb.createdbyusermaterialbranchtype = 'Profile' AND bb.profileid != b.profileid))
                    ) as pc
	            FULL JOIN 
                    (
                        SELECT g.materialid
                        FROM generatedbyusermaterialpercents g
                        WHERE g.generatedbyusermaterialbranchid = b.id
                    ) a ON pc.materialid = a.materialid
	            WHERE pc.materialid IS NULL OR a.materialid IS NULL
            ) as t ON p.id = t.id
        WHERE p.changeincoursesdate > b.lastupdate
	) AS SourseChanged,
	(
        SELECT CASE WHEN count(*) = 0 THEN TRUE ELSE FALSE END AS c
        FROM generatedbyusermaterialpercents g
        LEFT JOIN activematerialsonnodes amon ON g.materialid = amon.materialuniqueid AND amon.isturnedon AND amon.NodeId = @nodeId
        LEFT JOIN materials m ON amon.concretematerialid = m.id
        WHERE
        	g.generatedbyusermaterialbranchid = b.Id
        	AND ( 
        	   	m.checksum IS NULL
        		OR m.""version"" IS NULL
        		OR g.materialchecksum IS NULL
        		OR g.materialversion IS NULL
        		OR g.materialchecksum != m.checksum
        		OR g.materialversion != m.""version"" )
	) AS IsActual
) AS Status ";

        private const string SelectSourceNameSection =
            @"
(
    SELECT CASE 
               WHEN b.CreatedByUserMaterialBranchType = 'Profile' THEN 
                   (
	                   SELECT p.""name""
	                   FROM ""{0}"".profile p
	                   WHERE p.id = b.profileid
                   ) 
               WHEN b.CreatedByUserMaterialBranchType = 'Course' THEN 
                   (
	                  SELECT m.code || ' ' || m.""name""
	                  FROM generatedbyusermaterialpercents g, activematerialsonnodes amon, materials m
	                  WHERE
		                  g.generatedbyusermaterialbranchid = b.id
		                  AND g.materialid = amon.materialuniqueid
		                  AND amon.isturnedon
		                  AND amon.concretematerialid = m.id
                          AND amon.NodeId = @nodeId
                   )
               WHEN b.CreatedByUserMaterialBranchType = 'Tag' THEN 
                   (
                      SELECT t.""name"" FROM tags t WHERE t.id = b.tagid
                   )
               ELSE NULL
           END
) as SourceName
";

        /// <summary>
        /// Column list whose text is repeated in the full queries. It ends with a comma, so a
        /// computed column must follow it. CategoryName, filename and courseticketscount come from
        /// LEFT joins and are null when the join finds no row.
        /// </summary>
        private const string SelectFiledsPart = @"
SELECT 
	b.Id, b.UniqueId, b.Name, b.""order"", b.MaterialBranchCode, b.ParentId, b.UserMaterialBranchIsSharedGlobally, 
	b.UserMaterialBranchCreatorNodeId,  b.UserMaterialBranchQuestionsInTicket, 
	b.UserMaterialBranchAllowedMistakesCount, b.UserMaterialBranchTicketsAmount, 
	b.UserMaterialBranchGeneratedVersionsCount, b.UserMaterialBranchCategoryId, 
	b.CreatedByUserMaterialBranchTopicsDistributionType, b.CreatedByUserMaterialBranchType, b.CreatedByUserMaterialBranchTopicsDistribution, 
	b.ProfileId, b.TagId, umc.Name AS CategoryName, m.filename, m.courseticketscount, ";

        /// <summary>
        /// amon is joined on the branch's own UniqueId for the current node, and m is the concrete
        /// material that row points at. Both are LEFT joins, so a branch that was never generated
        /// still appears, with null file columns.
        /// </summary>
        private const string FromPart = @"
FROM Branches b
LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON amon.MaterialUniqueId = b.UniqueId AND amon.NodeId = @nodeId 
LEFT OUTER JOIN Materials m ON m.Id = amon.ConcreteMaterialId
LEFT JOIN usermaterialcategories umc ON b.UserMaterialBranchCategoryId = umc.id
WHERE b.UserMaterialBranchCreatorNodeId = @nodeId";



        private const string SelectAllByTypeQuery = @"
SELECT 
	b.Id, b.UniqueId, b.Name, b.""order"", b.MaterialBranchCode, b.ParentId, b.UserMaterialBranchIsSharedGlobally, 
	b.UserMaterialBranchCreatorNodeId,  b.UserMaterialBranchQuestionsInTicket, 
	b.UserMaterialBranchAllowedMistakesCount, b.UserMaterialBranchTicketsAmount, 
	b.UserMaterialBranchGeneratedVersionsCount, b.UserMaterialBranchCategoryId, 
	b.CreatedByUserMaterialBranchTopicsDistributionType, b.CreatedByUserMaterialBranchType, b.CreatedByUserMaterialBranchTopicsDistribution, 
	b.ProfileId, b.TagId, umc.Name AS CategoryName, m.filename, m.courseticketscount, 
(
SELECT CASE 
            WHEN b.CreatedByUserMaterialBranchType = 'Tag' THEN 0
            WHEN m.filename IS NULL THEN 2
            WHEN SourseChanged.c AND b.CreatedByUserMaterialBranchType = 'Profile' THEN 5
			WHEN IsActual.c AND amon.id IS NULL THEN 2
		    WHEN IsActual.c AND amon.IsTurnedOn THEN 0
		    WHEN IsActual.c AND amon.IsTurnedOn = false THEN 4
		    ELSE 1 
	   END
FROM
	(
	    SELECT CASE WHEN count(*) = 0 THEN FALSE ELSE TRUE END AS c
	    FROM ""{0}"".profile p
        JOIN
            (   
                SELECT b.profileid AS id
                FROM
                    (
                        SELECT p.materialid, pr.changeincoursesdate
                        FROM ""{0}"".profilecourse p
                        LEFT JOIN branches bb ON p.materialid = bb.uniqueid
                        LEFT JOIN ""{0}"".profile pr ON p.profileid = pr.Id
                        WHERE
                            p.profileid = b.profileid
                            AND bb.cataloguetype = 'Course'
                            AND (bb.createdbyusermaterialbranchtype IS NULL
                                OR bb.createdbyusermaterialbranchtype != 'Profile'
                                OR (bb.createdbyusermaterialbranchtype = 'Profile' AND bb.profileid != b.profileid))
                    ) as pc
	            FULL JOIN 
                    (
                        SELECT g.materialid
                        FROM generatedbyusermaterialpercents g
                        WHERE g.generatedbyusermaterialbranchid = b.id
                    ) a ON pc.materialid = a.materialid
	            WHERE pc.materialid IS NULL OR a.materialid IS NULL
            ) as t ON p.id = t.id
        WHERE p.changeincoursesdate > b.lastupdate
	) AS SourseChanged,
	(
        SELECT CASE WHEN count(*) = 0 THEN TRUE ELSE FALSE END AS c
        FROM generatedbyusermaterialpercents g
        LEFT JOIN activematerialsonnodes amon ON g.materialid = amon.materialuniqueid AND amon.isturnedon AND amon.NodeId = @nodeId
        LEFT JOIN materials m ON amon.concretematerialid = m.id
        WHERE
        	g.generatedbyusermaterialbranchid = b.Id
        	AND ( 
        	   	m.checksum IS NULL
        		OR m.""version"" IS NULL
        		OR g.materialchecksum IS NULL
        		OR g.materialversion IS NULL
        		OR g.materialchecksum != m.checksum
        		OR g.materialversion != m.""version"" )
	) AS IsActual
) AS Status 
FROM Branches b
LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON amon.MaterialUniqueId = b.UniqueId AND amon.NodeId = @nodeId 
LEFT OUTER JOIN Materials m ON m.Id = amon.ConcreteMaterialId
LEFT JOIN usermaterialcategories umc ON b.UserMaterialBranchCategoryId = umc.id
WHERE b.UserMaterialBranchCreatorNodeId = @nodeId AND b.Type = @type ";

        private const string SelectByIdQuery = @"
SELECT 
	b.Id, b.UniqueId, b.Name, b.""order"", b.MaterialBranchCode, b.ParentId, b.UserMaterialBranchIsSharedGlobally, 
	b.UserMaterialBranchCreatorNodeId,  b.UserMaterialBranchQuestionsInTicket, 
	b.UserMaterialBranchAllowedMistakesCount, b.UserMaterialBranchTicketsAmount, 
	b.UserMaterialBranchGeneratedVersionsCount, b.UserMaterialBranchCategoryId, 
	b.CreatedByUserMaterialBranchTopicsDistributionType, b.CreatedByUserMaterialBranchType, b.CreatedByUserMaterialBranchTopicsDistribution, 
	b.ProfileId, b.TagId, umc.Name AS CategoryName, m.filename, m.courseticketscount, 
(
SELECT CASE 
            WHEN b.CreatedByUserMaterialBranchType = 'Tag' THEN 0
            WHEN m.filename IS NULL THEN 2
            WHEN SourseChanged.c AND b.CreatedByUserMaterialBranchType = 'Profile' THEN 5
			WHEN IsActual.c AND amon.id IS NULL THEN 2
		    WHEN IsActual.c AND amon.IsTurnedOn THEN 0
		    WHEN IsActual.c AND amon.IsTurnedOn = false THEN 4
		    ELSE 1 
	   END
FROM
	(
	    SELECT CASE WHEN count(*) = 0 THEN FALSE ELSE TRUE END AS c
	    FROM ""{0}"".profile p
        JOIN
            (   
                SELECT b.profileid AS id
                FROM
                    (
                        SELECT p.materialid, pr.changeincoursesdate
                        FROM ""{0}"".profilecourse p
                        LEFT JOIN branches bb ON p.materialid = bb.uniqueid
                        LEFT JOIN ""{0}"".profile pr ON p.profileid = pr.Id
                        WHERE
                            p.profileid = b.profileid
                            AND bb.cataloguetype = 'Course'
                            AND (bb.createdbyusermaterialbranchtype IS NULL
                                OR bb.createdbyusermaterialbranchtype != 'Profile'
                                OR (bb.createdbyusermaterialbranchtype = 'Profile' AND bb.profileid != b.profileid))
                    ) as pc
	            FULL JOIN 
                    (
                        SELECT g.materialid
                        FROM generatedbyusermaterialpercents g
                        WHERE g.generatedbyusermaterialbranchid = b.id
                    ) a ON pc.materialid = a.materialid
	            WHERE pc.materialid IS NULL OR a.materialid IS NULL
            ) as t ON p.id = t.id
        WHERE p.changeincoursesdate > b.lastupdate
	) AS SourseChanged,
	(
        SELECT CASE WHEN count(*) = 0 THEN TRUE ELSE FALSE END AS c
        FROM generatedbyusermaterialpercents g
        LEFT JOIN activematerialsonnodes amon ON g.materialid = amon.materialuniqueid AND amon.isturnedon AND amon.NodeId = @nodeId
        LEFT JOIN materials m ON amon.concretematerialid = m.id
        WHERE
        	g.generatedbyusermaterialbranchid = b.Id
        	AND ( 
        	   	m.checksum IS NULL
        		OR m.""version"" IS NULL
        		OR g.materialchecksum IS NULL
        		OR g.materialversion IS NULL
        		OR g.materialchecksum != m.checksum
        		OR g.materialversion != m.""version"" )
	) AS IsActual
) AS Status , 
(
    SELECT CASE 
               WHEN b.CreatedByUserMaterialBranchType = 'Profile' THEN 
                   (
	                   SELECT p.""name""
	                   FROM ""{0}"".profile p
	                   WHERE p.id = b.profileid
                   ) 
               WHEN b.CreatedByUserMaterialBranchType = 'Course' THEN 
                   (
	                  SELECT m.code || ' ' || m.""name""
	                  FROM generatedbyusermaterialpercents g, activematerialsonnodes amon, materials m
	                  WHERE
		                  g.generatedbyusermaterialbranchid = b.id
		                  AND g.materialid = amon.materialuniqueid
		                  AND amon.isturnedon
		                  AND amon.concretematerialid = m.id
                          AND amon.NodeId = @nodeId
                   )
               WHEN b.CreatedByUserMaterialBranchType = 'Tag' THEN 
                   (
                      SELECT t.""name"" FROM tags t WHERE t.id = b.tagid
                   )
               ELSE NULL
           END
) as SourceName

FROM Branches b
LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON amon.MaterialUniqueId = b.UniqueId AND amon.NodeId = @nodeId 
LEFT OUTER JOIN Materials m ON m.Id = amon.ConcreteMaterialId
LEFT JOIN usermaterialcategories umc ON b.UserMaterialBranchCategoryId = umc.id
WHERE b.UserMaterialBranchCreatorNodeId = @nodeId AND b.Id = @id";

        private const string SelectTestEntriesQuery =
            "SELECT DISTINCT ON (gbump.materialid) m.materialId as UniqueId, m.Code as Code, b.UserMaterialBranchCreatorNodeId as CreatorNodeId, b.UserMaterialBranchIsSharedGlobally as IsShared, m.Name, b.Origin, m.FileName, gbump.\"percent\",\t(amon.Id IS NOT NULL) AS IsTurnedOn, m.checksum, m.version, gbump.id, m.CourseQuestionsCount as QuestionsCount FROM GeneratedByUserMaterialPercents gbump LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON gbump.MaterialId = amon.MaterialUniqueId AND amon.NodeId = @nodeId AND amon.IsTurnedOn = true LEFT OUTER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON gbump.MaterialId = b.UniqueId WHERE gbump.GeneratedByUserMaterialBranchId = @testBranchId AND b.Type <> 'ContainerBranch'";

        #endregion

        #region Private fields

        /// <summary>
        /// Maps public sort names to column names of the derived table t in GetAll. A SortColumn
        /// not listed here is ordered by Id alone.
        /// </summary>
        private readonly Dictionary<string, string> _fieldsMatching = new Dictionary<string, string>()
        {
            {nameof(GeneratedByUserMaterialBranch.Name), nameof(GeneratedByUserMaterialBranch.Name)},
            {"CategoryName", "CategoryName"},
            {"CurrentVersionsCount", "UserMaterialBranchGeneratedVersionsCount"},
            {"CurrentTicketsCount", "CourseTicketsCount"},
            {nameof(GeneratedByUserMaterialBranch.TicketsAmount), "UserMaterialBranchTicketsAmount"},
            {"TicketSize", "UserMaterialBranchQuestionsInTicket"},
            {"MaxErrors", "UserMaterialBranchAllowedMistakesCount"},
            {"MaterialCourseType", "CreatedByUserMaterialBranchType"},
            {"MaterialCourseState", "Status"}
        };

        /// <summary>
        /// Holds the ids of branches whose generation is running. The field is static, so every
        /// instance of this repository in the process shares it. Only the keys matter;
        /// GenerateTickets always stores true as the value.
        /// </summary>
        private static readonly ConcurrentDictionary<int, bool> _lockedCources =
              new ConcurrentDictionary<int, bool>();
        /// <summary>
        /// Only handed on to each lazy branch built by CreateLazyBranch.
        /// </summary>
        private readonly Common.IRepository<Node, Guid> _nodeRepository;
        /// <summary>
        /// Finds the course of a branch in DeleteById and is also handed to each lazy branch.
        /// </summary>
        private readonly ICourseRepository _courseRepository;
        /// <summary>
        /// Used only by DeleteCourseFile to check for and delete course files.
        /// </summary>
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _materialRepository;
        /// <summary>
        /// Builds the course for a branch in GenerateTickets and returns the new course id.
        /// </summary>
        private readonly ITestGenerator _testGenerator;

        #endregion

        #region .ctor

        /// <summary>
        /// The four dependencies kept in this class are checked for null here; the other arguments
        /// go to the base class.
        /// </summary>
        public OrmLiteGeneratedByUserBranchRepository(
            NodeData nodeData, IDbConnectionFactory factory, Common.IRepository<Node, Guid> nodeRepository,
            IContainerBranchRepository containerBranchRepository,
            IDirectoryRepository<UserMaterialCategory, int> materialCategoryRepository,
            ICourseRepository courseRepository, ITestGenerator testGenerator,
            global::Calvanex.Core.IMaterialRepository<ICourseFacade> materialRepository) :
            base(factory, nodeData, containerBranchRepository, materialCategoryRepository)
        {
            if (nodeRepository == null)
            {
                throw new ArgumentNullException(nameof(nodeRepository));
            }

            if (courseRepository == null)
            {
                throw new ArgumentNullException(nameof(courseRepository));
            }

            if (testGenerator == null)
            {
                throw new ArgumentNullException(nameof(testGenerator));
            }
            if (materialRepository == null)
            {
                throw new ArgumentNullException(nameof(materialRepository));
            }
            _nodeRepository = nodeRepository;
            _courseRepository = courseRepository;
            _testGenerator = testGenerator;
            _materialRepository = materialRepository;
        }

        #endregion

        #region IGeneratedByUserBranchRepository implementation

        /// <summary>
        /// Returns one page of the node's generated branches plus the number of matching rows. Both
        /// queries wrap the listing SQL as derived table t. Name and type filters go inside t on b
        /// columns. The Status filter goes outside t because Status exists only as a computed
        /// column of t.
        /// </summary>
        public GeneratedByUserMaterialBranchCollection GetAll(GenerateByUserBranchFilter filter)
        {
            #region var declarations

            // totalCountQuery ends up returning one filename per matching row. countQuery holds
            // the paged row query.
            StringBuilder totalCountQuery = new StringBuilder();
            StringBuilder countQuery = new StringBuilder();
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            #endregion

            #region Query building

            // Both builders get identical filter text up to the Status filter; only the paged
            // query gets ORDER BY, OFFSET and LIMIT.
            countQuery.Append($@" SELECT * from ( {SelectAllByTypeQuery}");
            totalCountQuery.Append($@" SELECT COALESCE(filename, '') from ( {SelectAllByTypeQuery}");

            // @nodeId is used in the status subqueries as well as in the joins and WHERE. @type
            // limits rows to this repository's BranchType.
            parameters.Add("nodeId", this.NodeData.Id);
            parameters.Add("type", BranchType.ToString());

            // Matches the name anywhere in the branch name, ignoring case; % and _ inside
            // filter.Name act as LIKE wildcards. Example: "safe" becomes @name "%safe%".
            if (!String.IsNullOrEmpty(filter.Name))
            {
                countQuery.Append(" AND LOWER(b.Name) LIKE LOWER(@name) ");
                totalCountQuery.Append(" AND LOWER(b.Name) LIKE LOWER(@name) ");
                parameters.Add("name", "%" + filter.Name + "%");
            }
            // filter.Types must not be null, and an empty array means every type. The enum names
            // are written into the IN list directly; for example, Profile and Tag give IN
            // ('Profile','Tag').
            if (filter.Types.Length != 0)
            {
                countQuery.Append($" AND b.CreatedByUserMaterialBranchType IN ('{String.Join("','", filter.Types.Select(x => x.ToString()))}') ");
                totalCountQuery.Append($" AND b.CreatedByUserMaterialBranchType IN ('{String.Join("','", filter.Types.Select(x => x.ToString()))}') ");
            }
            // Closes the derived table; everything appended after this filters or orders the
            // columns of t, not of b.
            countQuery.Append($" ) t");
            totalCountQuery.Append($" ) t");

            // All means no status filter. Any other value except NotFound is compared against the
            // SQL code shifted by one: the enum value minus one must equal the CASE result in the
            // Status section.
            if (filter.Status != TestStatus.All)
            {
                if (filter.Status != TestStatus.NotFound)
                {
                    countQuery.Append($" WHERE Status = @status ");
                    totalCountQuery.Append($" WHERE Status = @status ");
                    parameters.Add("status", (int)filter.Status - 1);
                }
                else
                {
                    // NotFound keeps only rows with a file name here; whether the file really
                    // exists is checked after the query.
                    countQuery.Append($" WHERE filename IS NOT NULL ");
                    totalCountQuery.Append($" WHERE filename IS NOT NULL ");
                }
            }

            string sortOption = string.Empty;
            if (!filter.SortAsc)
            {
                sortOption = "DESC";
            }

            string sortColumn = string.Empty;

            // Only a value taken from _fieldsMatching is written into the SQL, so an unknown or
            // blank SortColumn orders by Id. The direction applies to the mapped column only, and
            // Id follows as an ascending tie-breaker.
            if (!string.IsNullOrWhiteSpace(filter.SortColumn) && this._fieldsMatching.TryGetValue(filter.SortColumn, out sortColumn))
            {
                countQuery.Append($" ORDER BY {sortColumn} {sortOption}, Id ");
            }
            else
            {
                countQuery.Append($" ORDER BY Id {sortOption}");
            }

            // The NULLS option comes after the whole ORDER BY, so it applies to the last sort key.
            // Example: SortColumn "TicketSize" with SortAsc false gives ORDER BY
            // UserMaterialBranchQuestionsInTicket DESC, Id NULLS LAST. An unknown column with
            // SortAsc true gives ORDER BY Id NULLS FIRST.
            if (!filter.SortAsc)
            {
                countQuery.Append(" NULLS LAST ");
            }
            else
            {
                countQuery.Append(" NULLS FIRST ");
            }

            // Skip and Take are applied only when positive; zero or a negative value means no
            // offset or no limit.
            if (filter.Skip > 0)
            {
                countQuery.Append(" OFFSET @skip ");
                parameters.Add("skip", filter.Skip);
            }
            if (filter.Take > 0)
            {
                countQuery.Append(" LIMIT @take ");
                parameters.Add("take", filter.Take);
            }

            var query = countQuery.ToString();
            var totalCountRequestQuery = totalCountQuery.ToString();
            var schemaName = PostgreSqlService.GetSchemaNameByForDefaultModule(this.NodeData.Name);
            // String.Format runs on the whole query text, so any literal brace added to these
            // queries must be doubled or the call throws.
            query = String.Format(query, schemaName);
            totalCountRequestQuery = String.Format(totalCountRequestQuery, schemaName);

            #endregion

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                // Reads every matching row before any paging, so Count always reflects all matches
                // regardless of Skip and Take.
                var isNullableFilenameRows = db.Query<string>(totalCountRequestQuery, parameters).ToList();

                var notGeneratedCount = 0;

                // Missing files are counted only when a status filter is set. Each non-empty
                // filename with no file under the courses folder counts once.
                if (filter.Status != TestStatus.All)
                {
                    notGeneratedCount = isNullableFilenameRows
                        .Where(x => !String.IsNullOrEmpty(x) && !System.IO.File.Exists(Path.Combine(CalvanexPaths.Default.Courses, x)))
                        .Count();
                }

                // The Select is deferred, so MapEntity runs when Collection is enumerated; the
                // filters below are chained onto it.
                GeneratedByUserMaterialBranchCollection collection =
                    new GeneratedByUserMaterialBranchCollection()
                    {
                        Collection = db.Query<GeneratedByUserMaterialBranchDto>(query, parameters).Select(this.MapEntity),
                        Count = isNullableFilenameRows.Count(),
                    };

                // Example: 12 matching rows, 3 of them naming a file missing on disk. NotFound
                // reports Count 3; any other non-All status keeps the remaining items and reports
                // 9.
                if (filter.Status == TestStatus.NotFound)
                {
                    collection.Collection = collection.Collection.Where(x => x.Status == BranchStatus.NotFound);
                    collection.Count = notGeneratedCount;
                }
                else if (filter.Status != TestStatus.All)
                {
                    collection.Collection = collection.Collection.Where(x => x.Status != BranchStatus.NotFound);
                    collection.Count -= notGeneratedCount;
                }

                return collection;
            }
        }

        #endregion

        #region OrmLiteCategorizedUserMaterialBranchRepository overrides

        /// <summary>
        /// Runs the same listing SQL as GetAll, with no name, type, status or paging filters.
        /// </summary>
        protected override IEnumerable<GeneratedByUserMaterialBranchDto> SelectAll(IDbConnection db)
        {
            var query = String.Format(
                SelectAllByTypeQuery, PostgreSqlService.GetSchemaNameByForDefaultModule(this.NodeData.Name));
            return db.Query<GeneratedByUserMaterialBranchDto>(
                    query, new { nodeId = this.NodeData.Id, type = this.BranchType.ToString() });
        }

        /// <summary>
        /// Fills in the schema and runs the single-branch query. SingleOrDefault gives null when
        /// this node created no branch with that id, and throws if the joins return more than one
        /// row.
        /// </summary>
        protected override GeneratedByUserMaterialBranchDto SelectById(IDbConnection db, int id)
        {
            var query = SelectByIdQuery;
            var schemaName = PostgreSqlService.GetSchemaNameByForDefaultModule(this.NodeData.Name);
            query = String.Format(query, schemaName);
            return db.Query<GeneratedByUserMaterialBranchDto>(query, new { nodeId = this.NodeData.Id, id })
                .SingleOrDefault();
        }

        /// <summary>
        /// The long read returns exactly what SelectById returns, SourceName included.
        /// </summary>
        protected override GeneratedByUserMaterialBranchDto SelectByIdLong(IDbConnection dbConnection, int id)
        {
            return this.SelectById(dbConnection, id);
        }

        /// <summary>
        /// When the course repository finds a course for the branch, its file is deleted before any
        /// database row. The branch's percent rows go next, and the branch itself is deleted last
        /// by the base class.
        /// </summary>
        protected override void DeleteById(IDbConnection db, int id)
        {
            var course = this._courseRepository.GetByBranchId(id);
            if (course != null)
            {
                var fileName = course.FileName;
                DeleteCourseFile(fileName);
            }
            // Percent rows that reference the branch are removed before the branch row itself.
            db.Delete<GeneratedByUserCoursePercent>(p => p.GeneratedByUserMaterialBranchId == id);
            base.DeleteById(db, id);
        }

        protected override BranchType BranchType => BranchType.GeneratedByUserMaterialBranch;

        #endregion

        #region Helper methods

        /// <summary>
        /// Wraps the DTO in a LazyGeneratedByUserMaterialBranch, which gets the repositories and
        /// the connection factory.
        /// </summary>
        private GeneratedByUserMaterialBranch
            CreateLazyBranch(GeneratedByUserMaterialBranchDto dto)
        {
            return new LazyGeneratedByUserMaterialBranch(
                this._nodeRepository, this._containerBranchRepository,
                this._materialCategoryRepository, this._courseRepository, this.ConnectionFactory, dto);
        }

        #region Map single

        /// <summary>
        /// Lazy mapping and ultra-lazy mapping produce the same lazy wrapper.
        /// </summary>
        protected override GeneratedByUserMaterialBranch MapEntityLazy(
            GeneratedByUserMaterialBranchDto dto)
        {
            return this.CreateLazyBranch(dto);
        }

        protected override GeneratedByUserMaterialBranch MapEntityUltraLazy(
            GeneratedByUserMaterialBranchDto dto)
        {
            return this.CreateLazyBranch(dto);
        }

        #endregion

        #region Map signle pseudo entries

        /// <summary>
        /// Builds a test entry from one part row. EntryName joins Code and Name with a space, and
        /// TrimStart removes the leading space when Code is null or empty. Example: Code "A1" and
        /// Name "Safety" give "A1 Safety"; Code "" gives "Safety". Locator and FileName both take
        /// the file name.
        /// </summary>
        protected virtual TestEntry MapTestEntry(GetTestEntriesDto dto)
        {
            var entryBase = new TestEntry
            {
                UniqueId = dto.UniqueId,
                EntryName = String.Join(" ", dto.Code, dto.Name).TrimStart(),
                Locator = dto.FileName,
                Percent = dto.Percent,
                IsActive = dto.IsTurnedOn,
                FileName = dto.FileName,
                Checksum = dto.Checksum,
                Id = dto.Id,
                Version = dto.Version,
                QuestionsCount = dto.QuestionsCount,
            };

            // Sharing is decided in this order. Store origin gives Global, whoever the creator is.
            // Otherwise this node as creator gives Owner, and another creator with IsShared true
            // gives Shared. A null IsShared counts as false and leads to NotShared.
            if (dto.Origin == CourseSource.Store)
            {
                entryBase.SharingStatus = SharingStatus.Global;
            }
            else if (dto.CreatorNodeId == this.NodeData.Id)
            {
                entryBase.SharingStatus = SharingStatus.Owner;
            }
            else if (dto.CreatorNodeId != this.NodeData.Id && (dto.IsShared ?? false))
            {
                entryBase.SharingStatus = SharingStatus.Shared;
            }
            else
            {
                entryBase.SharingStatus = SharingStatus.NotShared;
            }

            return entryBase;
        }

        #endregion

        #region SelectTestEntriesById

        /// <summary>
        /// Runs the parts query for the branch on the given connection; ToList loads every entry
        /// while the connection is still open.
        /// </summary>
        protected virtual ICollection<TestEntry> GetTestEntries
            (IDbConnection db, int branchId)
        {
            return
                db.Query<GetTestEntriesDto>(
                    SelectTestEntriesQuery, new { testBranchId = branchId, nodeId = this.NodeData.Id })
                    .Select(this.MapTestEntry)
                    .ToList();
        }

        #endregion

        #region Update

        /// <summary>
        /// Rewrites a branch's settings and replaces all of its percent rows inside one
        /// serializable transaction. If anything throws before Commit, disposing the transaction
        /// rolls the changes back. ParentId is left alone here; GenerateTickets later moves the
        /// branch under its category's sub-branch.
        /// </summary>
        public void Update(
            int id, string name, string categoryName, ITicketOptions ticketOptions
            , ICourseOptions courseOptions, int generatedVersionsCount)
        {
            // The category lookup runs before the connection is opened.
            var parentsCategoriesIds = GetParentsCategoriesIdByName(categoryName);

            using (var db = this.ConnectionFactory.OpenDbConnection())
            using (var transaction = db.OpenTransaction(IsolationLevel.Serializable))
            {
                // A null category result leaves the category id null; otherwise the first tuple's
                // id is used, and an empty list makes First throw.
                var branch = new UpdateUserGeneratedBranchDto()
                {
                    Name = name,
                    UserMaterialBranchCategoryId = parentsCategoriesIds?.First().id,
                    UserMaterialBranchTicketsAmount = ticketOptions.TicketsAmount,
                    UserMaterialBranchAllowedMistakesCount = ticketOptions.AllowedMistakesCount,
                    UserMaterialBranchQuestionsInTicket = ticketOptions.QuestionsInTicket,
                    CreatedByUserMaterialBranchTopicsDistributionType = courseOptions.TopicDistributionType,
                    CreatedByUserMaterialBranchType = courseOptions.MaterialCourseType,
                    UserMaterialBranchGeneratedVersionsCount = generatedVersionsCount,
                    ProfileId = courseOptions.ProfileId, 
                    TagId = courseOptions.TagId,
                };

                // Only a Course-type branch stores a topics distribution.
                if (courseOptions.MaterialCourseType == MaterialCourseType.Course)
                {
                    branch.CreatedByUserMaterialBranchTopicsDistribution = courseOptions.TopicsDistribution;
                }

                db.Update<Branch>(branch, b => b.Id == id);
                // Existing percent rows are deleted first, so the rows written below replace them
                // instead of adding to them. A FakeTest branch is left with none.
                db.Delete<GeneratedByUserCoursePercent>(p => p.GeneratedByUserMaterialBranchId == id);

                if (courseOptions.MaterialCourseType != MaterialCourseType.FakeTest)
                {
                    // Course gets a single percent row for its one material, with percent 0. Every
                    // other non-FakeTest type gets one row per CoursesDistribution pair, with the
                    // key as material id and the value as percent. Example: two materials at 60
                    // and 40 give two rows.
                    if (courseOptions.MaterialCourseType != MaterialCourseType.Course)
                    {
                        var coursesPercent = courseOptions.CoursesDistribution
                                                    .Select(p => new GeneratedByUserCoursePercent()
                                                    {
                                                        MaterialId = p.Key,
                                                        GeneratedByUserMaterialBranchId = id,
                                                        Percent = p.Value
                                                    });
                        db.InsertAll(coursesPercent);
                    }
                    else
                    {
                        db.Insert(new[]
                        {
                            new GeneratedByUserCoursePercent()
                            {
                                MaterialId = courseOptions.MaterialId,
                                GeneratedByUserMaterialBranchId = id,
                                Percent = 0
                            }
                        });
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// UpdateOnly writes only the three ticket columns from ticketOptions; every other column
        /// of the branch keeps its value.
        /// </summary>
        public void Update(int id, ITicketOptions ticketOptions)
        {
            using (var db = this.ConnectionFactory.OpenDbConnection())
            using (var transaction = db.OpenTransaction(IsolationLevel.Serializable))
            {
                db.UpdateOnly(new Branch()
                {
                    UserMaterialBranchTicketsAmount = ticketOptions.TicketsAmount,
                    UserMaterialBranchAllowedMistakesCount = ticketOptions.AllowedMistakesCount,
                    UserMaterialBranchQuestionsInTicket = ticketOptions.QuestionsInTicket
                }, o => new
                {
                    o.UserMaterialBranchTicketsAmount,
                    o.UserMaterialBranchAllowedMistakesCount,
                    o.UserMaterialBranchQuestionsInTicket
                }, e => (e.Id == id));

                transaction.Commit();
            }
        }

        /// <summary>
        /// Moves the branch under the sub-branch for categoryName and sets its category id. A null
        /// or blank name selects the personal generated sub-branch. Only ParentId and the category
        /// id are written, because the anonymous object has just those two members.
        /// </summary>
        public void UpdateCategory(int id, string categoryName)
        {
            var categoriesIdsWithNames = this.GetParentsCategoriesIdByName(categoryName);
            int parentSubBranchId = this.GetParentSubBranchIdByName(categoryName, categoriesIdsWithNames);

            using (var db = this.ConnectionFactory.OpenDbConnection())
            using (var transaction = db.OpenTransaction(IsolationLevel.Serializable))
            {
                var branch = new
                {
                    ParentId = parentSubBranchId,
                    UserMaterialBranchCategoryId = categoriesIdsWithNames?.First().id
                };

                db.Update<Branch>(branch, e => (e.Id == id));

                transaction.Commit();
            }
        }

        #endregion

        #region Include

        /// <exception cref="ArgumentException">If name is null or empty string</exception>
        /// <exception cref="ArgumentNullException">If options is null</exception>
        public int Include(
            string name, string categoryName, ITicketOptions ticketOptions, ICourseOptions courseOptions)
        {
            // Creates the branch row and its percent rows in one serializable transaction and
            // returns the new branch id. courseOptions is read before
            // CreateUserGeneratedMaterialBranchInsertDto runs its checks, so it must not be null.
            int branchId;

            var branch = this.CreateUserGeneratedMaterialBranchInsertDto(
                name, categoryName, ticketOptions, courseOptions.TopicDistributionType);

            // The source type, profile and tag are set after the DTO is built, because the helper
            // does not receive the course options.
            branch.CreatedByUserMaterialBranchType = courseOptions.MaterialCourseType;
            branch.ProfileId = courseOptions.ProfileId;
            branch.TagId = courseOptions.TagId;

            // For FakeTest, the caller's courseOptions is changed to carry the new branch's own
            // UniqueId; no percent row is inserted for that type below.
            if (courseOptions.MaterialCourseType == MaterialCourseType.FakeTest)
            {
                courseOptions.MaterialId = branch.UniqueId;
            }
            if (courseOptions.MaterialCourseType == MaterialCourseType.Course)
            {
                branch.CreatedByUserMaterialBranchTopicsDistribution = courseOptions.TopicsDistribution;
            }

            using (var db = this.ConnectionFactory.OpenDbConnection())
            using (var transaction = db.OpenTransaction(IsolationLevel.Serializable))
            {
                db.Insert(branch);
                // The new branch's id is read on the same connection right after the insert and
                // becomes GeneratedByUserMaterialBranchId on every percent row.
                branchId = (int)db.GetLastInsertId();
                if (courseOptions.MaterialCourseType != MaterialCourseType.FakeTest)
                {                    
                    // Uses the same row rules as Update: one row per CoursesDistribution pair, or
                    // a single 0-percent row for Course.
                    if (courseOptions.MaterialCourseType != MaterialCourseType.Course)
                    {
                        var coursePercentBatch = from pair in courseOptions.CoursesDistribution
                                select this.CreateGeneratedByUserCoursePercent(branchId, pair);
                        db.InsertAll(coursePercentBatch);
                    }
                    else
                    {
                        db.Insert(new[]
                        {
                            new GeneratedByUserCoursePercent()
                            {
                                MaterialId = courseOptions.MaterialId,
                                GeneratedByUserMaterialBranchId = branchId,
                                Percent = 0
                            }
                        });
                    }
                }

                transaction.Commit();

                // The id is returned after Commit; the using blocks then dispose the transaction
                // and the connection.
                return branchId;
            }
        }

        /// <summary>
        /// Turns one distribution pair into a percent row: the key becomes MaterialId and the value
        /// becomes Percent.
        /// </summary>
        protected virtual GeneratedByUserCoursePercent
            CreateGeneratedByUserCoursePercent(int branchId, KeyValuePair<Guid, double> p)
        {
            return new GeneratedByUserCoursePercent
            {
                MaterialId = p.Key,
                GeneratedByUserMaterialBranchId = branchId,
                Percent = p.Value
            };
        }

        /// <summary>
        /// Checks name and ticket options, then resolves the category and the parent sub-branch. It
        /// fills a new insert DTO with a fresh UniqueId, empty code, order 0, the course catalogue
        /// type, GeneratedByUser origin and this node as creator. The branch starts not shared
        /// globally and with no generated versions.
        /// </summary>
        protected virtual UserMaterialBranchInsertDtoWithCategoryId
            CreateUserGeneratedMaterialBranchInsertDto(
                string name, string categoryName, ITicketOptions options,
                TopicDistributionType? TopicDistributionType)
        {
            if (String.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("'name' is null or empty string");
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Both lookups run before the caller opens its transaction. A null or blank
            // categoryName selects the personal generated sub-branch.
            var categoriesIdsWithNames = this.GetParentsCategoriesIdByName(categoryName);
            int parentSubBranchId = this.GetParentSubBranchIdByName(categoryName, categoriesIdsWithNames);

            var branch = new UserMaterialBranchInsertDtoWithCategoryId()
            {
                UniqueId = Guid.NewGuid(),
                Code = "",
                Name = name,
                Order = 0,
                ParentId = parentSubBranchId,
                CatalogueType = MaterialType.Course,
                Origin = CourseSource.GeneratedByUser,
                Type = BranchType.GeneratedByUserMaterialBranch,
                CreatorNodeId = this.NodeData.Id,
                UserMaterialBranchCategoryId = categoriesIdsWithNames?.First().id,
                TicketsAmount = options.TicketsAmount,
                QuestionsInTicket = options.QuestionsInTicket,
                TopicsDistributionType = TopicDistributionType,
                AllowedMistakesCount = options.AllowedMistakesCount,
                IsSharedGlobally = false,
                GeneratedVersionsCount = 0,
            };

            return branch;
        }

        #endregion

        #region GenerateTickets

        /// <summary>
        /// Regenerates the course of one branch. The ContainsKey check is only a shortcut; TryAdd
        /// is atomic, so when two calls race for the same id only one gets in and the other throws
        /// CourseConcurrencyException. The check sits before try, so a rejected call never reaches
        /// the finally that would remove the running call's entry.
        /// </summary>
        public void GenerateTickets(int branchId)
        {
            if (_lockedCources.ContainsKey(branchId) || !_lockedCources.TryAdd(branchId, true))
                throw new CourseConcurrencyException();

            try
            {
                GeneratedByUserMaterialBranchDto branch;
                HashSet<string> pf = new HashSet<string>();

                // Generation, the active-material row, the part checksums and the old-version
                // cleanup share one ReadCommitted transaction, so they commit together.
                using (var db = this.ConnectionFactory.OpenDbConnection())
                using (var transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
                {
                    #region Select and check branch

                    // SelectById runs on the open connection inside the transaction. A branch that
                    // is missing, or that this node did not create, throws.
                    branch = this.SelectById(db, branchId);
                    if (branch == null)
                    {
                        throw new InvalidOperationException($"Branch #{branchId} wasn't found");
                    }

                    #endregion

                    // The status SQL compares the profile's changeincoursesdate against
                    // lastupdate. Setting lastupdate to now therefore clears status 5 until the
                    // profile changes again.
                    if (branch.CreatedByUserMaterialBranchType == MaterialCourseType.Profile)
                    {
                        db.Update<Branch>(new { lastupdate = DateTime.Now }, b => b.Id == branch.Id);
                    }

                    #region Getting links to generated parts

                    // Each part carries the checksum and version of its turned-on material; the
                    // parts feed the generator and are written back below.
                    List<TestEntry> parts = this.GetTestEntries(db, branchId).ToList();

                    #endregion

                    #region Generation of test files

                    int courseId;

                    // Course passes only the first part (null when there is none) together with
                    // the branch's topics distribution. FakeTest passes no parts, and every other
                    // type passes all parts. Each path returns the id of the new course.
                    switch (branch.CreatedByUserMaterialBranchType)
                    {
                        case MaterialCourseType.Course:
                            courseId = this._testGenerator.Generate(
                                db, branch, parts.FirstOrDefault(), branch.TopicsDistribution);
                            break;

                        case MaterialCourseType.FakeTest:
                            courseId = this._testGenerator.GenerateFake(db, branch);
                            break;

                        default:
                            courseId = this._testGenerator.Generate(db, branch, parts);
                            break;
                    }

                    #endregion

                    #region Insert or update active materials on node

                    // The update matches on the branch's UniqueId alone, so every active-material
                    // row for this branch, on any node, is pointed at the new course and turned
                    // on. When no row matches, a row for the creator node is inserted.
                    var amonUpdateRowsCount =
                        db.Update<ActiveMaterialOnNode>(
                            new { ConcreteMaterialId = courseId, IsTurnedOn = true },
                            a => a.MaterialUniqueId == branch.UniqueId);

                    if (amonUpdateRowsCount == 0)
                    {
                        db.Insert(this.CreateActiveMaterialOnNode(courseId, branch));
                    }

                    #endregion

                    #region Update checksums and versions of parts

                    // Recording each part's current checksum and version on its percent row makes
                    // the IsActual check in the status SQL true until a part's material changes.
                    foreach (var part in parts)
                    {
                        db.Update<GeneratedByUserCoursePercent>(
                            new { materialchecksum = part.Checksum, materialversion = part.Version },
                            p => p.Id == part.Id);
                    }

                    #endregion

                    #region Delete previous versions
                    // Reloads the branch as FlattenedBranch to read its generated versions count.
                    // The file names must be collected before DeleteMaterialsPreviousVersion
                    // removes the rows that hold them.
                    var sharedData = db.FirstOrDefault<FlattenedBranch>(e => e.Id == branchId);
                    pf = GetPreviousVersionTestFiles(db, sharedData);
                    this.DeleteMaterialsPreviousVersion(db, sharedData);
                    transaction.Commit();

                    #endregion
                }
                #region Delete Old Files

                // Old files are deleted only after the commit, so a failed transaction leaves them
                // in place. Each failure is swallowed, so one file can neither stop the rest nor
                // fail the generation.
                foreach (var folder in pf)
                {
                    try
                    {
                        this.DeleteCourseFile(folder);
                    }
                    catch
                    {
                    }
                }

                #endregion

                #region Move branch to its category sub branch

                // Recomputes the parent from the branch's category: a category id leads to that
                // category's generated sub-branch, and no category leads to the personal one. If
                // the branch is already there, the method returns early and the finally still
                // releases the lock.
                int parentId;
                if (branch.CategoryId.HasValue)
                {
                    var category = this._materialCategoryRepository.GetById(branch.CategoryId.Value);
                    var categoriesIdsWithNames = this.GetParentsCategoriesIdByName(category.Name);
                    parentId = this.GetParentSubBranchIdByName(category.Name, categoriesIdsWithNames);
                }
                else
                {
                    parentId = this.GetParentSubBranchIdByName(string.Empty, null);
                }

                if (parentId == branch.ParentId)
                {
                    return;
                }

                // The move runs in its own transaction after generation has committed, so a
                // failure here does not undo the new course.
                using (var db = this.ConnectionFactory.OpenDbConnection())
                using (var transaction = db.OpenTransaction(IsolationLevel.ReadCommitted))
                {
                    db.Update<Branch>(new { ParentId = parentId }, b => b.Id == branch.Id);
                    transaction.Commit();
                }

                #endregion
            }
            finally
            {
                // Releases the branch for the next GenerateTickets call, whether generation
                // succeeded or threw.
                _lockedCources.TryRemove(branchId, out _);
            }

        }

        /// <summary>
        /// Collects the file names, without duplicates, of Material rows for this branch whose
        /// Version is below the generated versions count. Example: with a count of 3, rows with
        /// Version 0, 1 and 2 are returned, and those at 3 or above are kept. A null branch or a
        /// null count gives an empty set.
        /// </summary>
        protected virtual HashSet<string> GetPreviousVersionTestFiles(IDbConnection db, FlattenedBranch branch)
        {
            if (branch == null || !branch.UserMaterialBranchGeneratedVersionsCount.HasValue)
                return new HashSet<string>();

            return new HashSet<string>(
                db.Select<Material>(e =>
                    e.MaterialId == branch.UniqueId && e.Version < branch.UserMaterialBranchGeneratedVersionsCount)
                    .Select(e => e.FileName));
        }

        /// <summary>
        /// Builds the active-material row that GenerateTickets inserts when it finds none to
        /// update. The row belongs to the branch's creator node, is turned on and points at
        /// courseId.
        /// </summary>
        protected virtual ActiveMaterialOnNode CreateActiveMaterialOnNode
            (int courseId, UserMaterialBranchShortDto branch)
        {
            if (branch == null)
            {
                throw new ArgumentNullException(nameof(branch));
            }

            return new ActiveMaterialOnNode
            {
                MaterialUniqueId = branch.UniqueId,
                NodeId = branch.CreatorNodeId,
                IsTurnedOn = true,
                ConcreteMaterialId = courseId,
                CatalogueType = MaterialType.Course
            };
        }

        #endregion

        #region GetTestEntries

        /// <summary>
        /// Opens a connection just for this read. The inner overload returns a fully loaded list,
        /// so the result stays usable after the connection is disposed.
        /// </summary>
        public IEnumerable<TestEntry> GetTestEntries(int branchId)
        {
            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                return this.GetTestEntries(db, branchId);
            }
        }

        #endregion

        #region Delete Tickets

        /// <summary>
        /// Hands the work to the base DeleteFromActiveMaterials on a fresh connection; no
        /// transaction is opened here.
        /// </summary>
        public void DeleteTickets(int branchId)
        {
            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                this.DeleteFromActiveMaterials(db, branchId);
            }
        }

        #endregion
        #region Helpers
        /// <summary>
        /// A null, empty or whitespace category name selects the personal generated sub-branch. Any
        /// other name is resolved, together with its category list, by the container branch
        /// repository.
        /// </summary>
        protected override int GetParentSubBranchIdByName(
             string categoryName, List<(int, string)> categoriesIdsWithNames)
        {
            if (!String.IsNullOrWhiteSpace(categoryName))
            {
                return this._containerBranchRepository.GetGeneratedSubBranchId(categoryName, categoriesIdsWithNames);
            }
            return this._containerBranchRepository.GetPersonalGeneratedSubBranchId();
        }
        #endregion
        #endregion

        #region Private functions
        /// <summary>
        /// Files live under CalvanexPaths.Default.Courses. The existence check and the delete both
        /// go through the material repository, so a missing file is skipped without error, and a
        /// null fileName makes Path.Combine throw.
        /// </summary>
        private void DeleteCourseFile(string fileName)
        {
            var path = Path.Combine(CalvanexPaths.Default.Courses, fileName);
            if (this._materialRepository.Exists(path))
            {
                this._materialRepository.Delete(path);
            }
        }

        /// <summary>
        /// Deletes the same rows that GetPreviousVersionTestFiles reads, so it must run after that
        /// method. A null branch or a null count deletes nothing.
        /// </summary>
        private void DeleteMaterialsPreviousVersion(IDbConnection db, FlattenedBranch branch)
        {
            if (branch == null || !branch.UserMaterialBranchGeneratedVersionsCount.HasValue)
                return;

            db.Delete<Material>(e =>
                e.MaterialId == branch.UniqueId && e.Version < branch.UserMaterialBranchGeneratedVersionsCount);
        }
        #endregion
    }
}
