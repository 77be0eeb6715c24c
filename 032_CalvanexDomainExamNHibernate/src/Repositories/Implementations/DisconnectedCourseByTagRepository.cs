/*
 * Answers questions about courses and tag-generated final tests on one node by running raw SQL
 * through the injected connection and mapping each row with a reader delegate. Each public method
 * builds a parameter dictionary that always binds the constructor's node id, so only materials
 * switched on for that node count. Methods that take a profile list expand it into numbered
 * placeholders for an IN clause and splice that text into the query. A profile carries a tag when
 * the tag name, wrapped in the '#**#' delimiter, appears inside the profile's tags string wrapped
 * the same way. The methods keep no state between calls apart from the two fields, and
 * GetNextDateForProfileAccordingFinalTestByTagResult builds part of its query with
 * GetEmployeeProfilesPart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	/// <summary>
	/// DisconnectedCourseByTagRepository
	/// </summary>
	public class DisconnectedCourseByTagRepository : IDisconnectedCourseByTagRepository
	{
		#region Fields

		/// <summary>
		/// Connection used by every query; it is set once by the constructor and never replaced.
		/// </summary>
		private INativeDbConnection _nativeDbConnection;
		private Guid _nodeId;

		#endregion
		
		#region .ctor

		/// <summary>
		/// Stores both arguments as given, with no null or empty checks.
		/// </summary>
		public DisconnectedCourseByTagRepository(INativeDbConnection nativeDbConnection, Guid nodeId)
		{
			_nativeDbConnection = nativeDbConnection;
			_nodeId = nodeId;
		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Gets the all paths of the course materials.
		/// </summary>
		/// <param name="tagId">The tag identifier.</param>
		/// <returns>The paths for material's courses as a enumerable of string.</returns>
		public IEnumerable<string> GetAllPaths(int tagId)
		{
			var parameters = new Dictionary<string, object>
			{
				{"@tagId", tagId},
				{"@nodeId", _nodeId},
			};
		
			// Returns the file names of active non-generated courses attached through
			// profilecourse to any profile carrying the tag. The delimiter wrapping makes the
			// match whole-token: tag "A" against tags "A#**#B" searches '#**#A#**#' in
			// '#**#A#**#B#**#' and matches, while tag "AB" does not. There is no DISTINCT, so a
			// course shared by several tagged profiles yields its file name once per profile.
			var query = $@"
SELECT m.filename 
  FROM profile p, 
       profilecourse pc, 
       ""CalvanexCatalogue"".tags t, 
       ""CalvanexCatalogue"".branches b, 
       ""CalvanexCatalogue"".materials m, 
       ""CalvanexCatalogue"".activematerialsonnodes aon
 WHERE  t.id = @tagId
   AND POSITION(('#**#'|| t.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0
   AND pc.profileid = p.id 
   AND pc.materialid = b.uniqueid  
   AND b.uniqueid = aon.materialuniqueid 
   AND aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.coursesource != 'GeneratedFromTag'
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL";

			return _nativeDbConnection.GetList<string>(query, parameters, reader => reader.GetString(0)).ToList();
		}

		/// <summary>
		/// Gets all unique identifiers for the specified profile identifier and profiles identifiers.
		/// </summary>
		/// <param name="profileId">The profile identifier.</param>
		/// <param name="profilesIds">The profiles identifiers.</param>
		/// <returns>The unique identifiers for the specified profile identifiers.</returns>
		public IEnumerable<Guid> GetAllUniqueIds(int profileId, IEnumerable<int> profilesIds)
		{
			// An empty list would otherwise produce "IN ()", which is not valid SQL. Note that
			// profilesIds is enumerated several times (Any, foreach, Count), so it must give the
			// same items in the same order each time.
			if (!profilesIds.Any())
			{
				return Enumerable.Empty<Guid>();
			}
			
			var parameters = new Dictionary<string, object>
			{
				{"@profileId", profileId},
				{"@nodeId", _nodeId},
			};

			// Each id gets its own numbered parameter so that values are bound rather than spliced
			// into the text. Ids [7, 9] become @pId0=7 and @pId1=9.
			int counter = 0;
			foreach (var profilesId in profilesIds)
			{
				parameters.Add($"@pId{counter++}", profilesId);
			}
			// The placeholder names are rebuilt from Count(), so they line up with the parameters
			// added above. For two ids this yields " AND p.id IN (@pId0, @pId1)".
			var profilesIdsCondition = " AND p.id IN (" + string.Join(", ", Enumerable.Range(0, profilesIds.Count()).Select(k => $"@pId{k}")) + ")";
		
			// tagN holds the tag name behind @profileId's active tag-generated final test.
			// profilesNotInTag holds the courses of listed profiles that lack that tag and whose
			// final test is not a tagged branch. tagCourses holds the distinct active
			// non-generated courses of profiles carrying the tag, excluding each profile's own
			// final test. The result is a marker row per tagN row, then at most one tagCourses
			// row, then the tagCourses not found in profilesNotInTag.
			var query = $@"
WITH tagN AS (
SELECT t.""name""
  FROM profile p, ""CalvanexCatalogue"".tags t, ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon
 WHERE p.id = @profileId
   AND p.finaltestid = b.uniqueid  
   AND b.uniqueid = aon.materialuniqueid 
   AND aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.coursesource = 'GeneratedFromTag'
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL
   AND b.tagid = t.id 
),
profilesNotInTag AS (
  SELECT pc.materialid
    FROM profile p, tagN, profilecourse pc
   WHERE NOT POSITION(('#**#'|| tagN.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0
     AND NOT EXISTS (SELECT 1 FROM ""CalvanexCatalogue"".branches b WHERE b.uniqueid = p.finaltestid AND b.tagid IS NOT NULL)
     AND p.id = pc.profileid
     {profilesIdsCondition}
),
tagCourses AS (
  SELECT DISTINCT pc.materialid 
    FROM tagN, profile p, profilecourse pc, ""CalvanexCatalogue"".tags t, ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon
   WHERE b.uniqueid = aon.materialuniqueid 
     AND aon.nodeid = @nodeId
     AND aon.isturnedon
     AND aon.concretematerialid = m.id 
     AND m.coursesource != 'GeneratedFromTag'
     AND m.materialtype = 'Course'
     AND m.filename IS NOT NULL
     AND POSITION(('#**#'|| tagN.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0
     AND p.id = pc.profileid
     AND COALESCE(p.finaltestid, '00000000-0000-0000-0000-000000000000') != pc.materialid     
)
SELECT CASE WHEN tagN IS NULL THEN NULL ELSE @nodeId END FROM tagN
UNION ALL
(SELECT materialid FROM tagCourses LIMIT 1)
UNION ALL
SELECT materialid FROM tagCourses WHERE NOT EXISTS (SELECT 1 FROM profilesNotInTag pt WHERE materialid = pt.materialid)";
			
			// Copies the rows in the order they were read, so callers see them in query order.
			var list = new LinkedList<Guid>();
			// Skip(2) drops the first two rows of the UNION ALL. With one tagN row and a non-empty
			// tagCourses, the rows are [@nodeId, first tag course, filtered courses...], and
			// skipping two leaves only the filtered courses.
			var materilaIds = _nativeDbConnection.GetList(query, parameters, reader => reader.GetGuid(0)).ToList().Skip(2);
			foreach (var materilaId in materilaIds)
			{
				list.AddLast(materilaId);
			}

			return list;
		}


		/// <summary>
		/// Filters the profile identifiers by associated with tags.
		/// </summary>
		/// <param name="profilesIds">The profiles identifiers.</param>
		/// <returns>The profile ids filtered by associated with tags.</returns>
		public IEnumerable<int> FilterProfileIdsAssociatedWithTags(IEnumerable<int> profilesIds)
		{
			// Returns the caller's own sequence instance unchanged when it is empty, which keeps
			// "IN ()" out of the query.
			if (!profilesIds.Any())
			{
				return profilesIds;
			}
			
			var parameters = new Dictionary<string, object>
			{
				{"@nodeId", _nodeId},
			};

			int counter = 0;
			foreach (var profilesId in profilesIds)
			{
				parameters.Add($"@pId{counter++}", profilesId);
			}
			
			var condition = string.Join(", ", Enumerable.Range(0, profilesIds.Count()).Select(k => $"@pId{k}")) ?? "";
		
			// sourceProfiles is the listed profiles and activeMateterials the active course
			// branches on this node. tagN maps source profiles whose final test is tag-generated
			// to that tag. profilesInTag takes any profile, listed or not, that carries such a tag
			// and has either an active untagged final test or some active course. The first branch
			// keeps listed profiles outside profilesInTag whose final test is absent or not a
			// user-created 'Tag' branch. The second keeps listed profiles whose tag has at least
			// one profile in profilesInTag.
			var query = $@"
WITH sourceProfiles AS (
  SELECT *
    FROM profile p 
   WHERE p.id IN ({condition})
),
activeMateterials AS (
  SELECT b.uniqueid, m.coursesource, b.tagid, b.profileid, b.createdbyusermaterialbranchtype
    FROM ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon 
   WHERE aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL 
   AND b.uniqueid = aon.materialuniqueid 
),
tagN AS (
SELECT t.""name"", t.id, p.finaltestid
  FROM sourceProfiles p, ""CalvanexCatalogue"".tags t, activeMateterials am
 WHERE p.finaltestid = am.uniqueid  
   AND am.coursesource = 'GeneratedFromTag'
   AND am.tagid = t.id 
),
profilesInTag AS (
  SELECT p.id AS pid, tagN.id AS tid
    FROM profile p, tagN
   WHERE POSITION(('#**#'|| tagN.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0
     AND (EXISTS (SELECT 1 FROM activeMateterials am WHERE am.uniqueid = p.finaltestid AND am.tagid IS NULL)
     	  OR 
     	  EXISTS (SELECT 1 FROM activeMateterials am, profilecourse pc WHERE am.uniqueid = pc.materialid AND p.id = pc.profileid))     
)
SELECT p.id
  FROM sourceProfiles p
  LEFT JOIN activeMateterials am ON p.finaltestid = am.uniqueid 
 WHERE NOT EXISTS (SELECT 1 FROM profilesInTag pt WHERE p.id = pt.pid)
   AND (am.createdbyusermaterialbranchtype IS NULL OR am.createdbyusermaterialbranchtype != 'Tag')
UNION ALL 
SELECT p.id
  FROM sourceProfiles p, tagN tn
 WHERE p.finaltestid = tn.finaltestid
   AND EXISTS (SELECT 1 FROM profilesInTag pt WHERE tn.id = pt.tid)";

			// Because the two branches are joined with UNION ALL and tagN can hold one row per
			// source profile sharing a final test, the same id can appear more than once.
			return _nativeDbConnection.GetList(query, parameters, (IDataReader reader) => reader.GetInt32(0)).ToList();
		}

		/// <summary>
		/// Filters the profile IDs with final test by tag.
		/// </summary>
		/// <param name="profilesIds">The profiles IDs.</param>
		/// <returns>The profile ids fileered by with final test by tag.</returns>
		public IEnumerable<int> FilterProfileIdsWithFinalTestByTag(IEnumerable<int> profilesIds)
		{
			// Returns the caller's own sequence when it is empty, so no query runs and no "IN ()"
			// is produced.
			if (!profilesIds.Any())
			{
				return profilesIds;
			}

			var parameters = new Dictionary<string, object>
			{
				{"@nodeId", _nodeId},
			};

			int counter = 0;
			foreach (var profilesId in profilesIds)
			{
				parameters.Add($"@pId{counter++}", profilesId);
			}

			var condition = string.Join(", ", Enumerable.Range(0, profilesIds.Count()).Select(k => $"@pId{k}")) ?? "";

			// The LEFT JOIN keeps every listed profile, and "tn.id IS NULL" keeps only those with
			// no active tag-generated final test. A profile without a final test, or whose final
			// test is inactive on this node, is therefore returned.
			var query = $@"
WITH sourceProfiles AS (
  SELECT *
    FROM profile p 
   WHERE p.id IN ({condition})
),
activeMateterials AS (
  SELECT b.uniqueid, m.coursesource, b.tagid, b.profileid, b.createdbyusermaterialbranchtype
    FROM ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon 
   WHERE aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL 
   AND b.uniqueid = aon.materialuniqueid 
),
tagN AS (
SELECT t.""name"", t.id, p.finaltestid
  FROM sourceProfiles p, ""CalvanexCatalogue"".tags t, activeMateterials am
 WHERE p.finaltestid = am.uniqueid  
   AND am.coursesource = 'GeneratedFromTag'
   AND am.tagid = t.id 
)
SELECT p.id
  FROM sourceProfiles p
  LEFT JOIN tagN tn ON p.finaltestid = tn.finaltestid
 WHERE tn.id IS NULL";

			return _nativeDbConnection.GetList(query, parameters, (IDataReader reader) => reader.GetInt32(0)).ToList();
		}

		/// <summary>
		/// Determines whether there is a final test that is used a tag with specified identifier.
		/// </summary>
		/// <param name="tagId">The tag identifier.</param>
		/// <returns>The result.</returns>
		public bool IsFinalTestByTagExist(int tagId)
		{
			var parameters = new Dictionary<string, object>
			{
				{"@tagId", tagId},
				{"@nodeId", _nodeId},
			};
		
			// SELECT TRUE with LIMIT 1 yields at most one row and stops at the first active
			// tag-generated course branch for the tag.
			var query = $@"
SELECT TRUE
  FROM ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon 
 WHERE aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL 
   AND m.coursesource = 'GeneratedFromTag'
   AND b.uniqueid = aon.materialuniqueid
   AND b.tagid = @tagId
 LIMIT 1";

			// When no row comes back, FirstOrDefault gives false, so a missing match needs no
			// special handling.
			return _nativeDbConnection.GetList(query, parameters, reader => reader.GetBoolean(0)).ToList().FirstOrDefault();
		}

		/// <summary>
		/// Determines whether the specified material is a final test by tag.
		/// </summary>
		/// <param name="materialId">The material identifier.</param>
		/// <returns>The result.</returns>
		public bool IsMaterialFinalTestByTag(Guid materialId)
		{
			var parameters = new Dictionary<string, object>
			{
				{"@materialId", materialId},
				{"@nodeId", _nodeId},
			};
		
			// Unlike IsFinalTestByTagExist, this checks one specific branch and requires only that
			// it has some tag, whichever tag that is.
			var query = $@"
SELECT TRUE
  FROM ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon 
 WHERE aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.materialtype = 'Course'
   AND m.coursesource = 'GeneratedFromTag'
   AND m.filename IS NOT NULL 
   AND b.uniqueid = aon.materialuniqueid
   AND b.uniqueid = @materialId
   AND b.tagid IS NOT NULL
 LIMIT 1";

			return _nativeDbConnection.GetList(query, parameters, reader => reader.GetBoolean(0)).ToList().FirstOrDefault();
		}

		/// <summary>
		/// Gets the profiles list by specified final test as a key and profiles that attached to tag in profile as a value.
		/// </summary>
		/// <param name="profilesIds">The profile IDs.</param>
		/// <returns>The profiles list by specified final test as a key and profiles that attached to tag in profile as a value.</returns>
		public Dictionary<int, List<int>> GetProfilesListByProfileWithFinalTestByTag(IEnumerable<int> profilesIds)
		{
			// An empty input gives an empty dictionary, not null, and no query runs.
			if (!profilesIds.Any())
			{
				return new Dictionary<int, List<int>>();
			}

			var parameters = new Dictionary<string, object>
			{
				{"@nodeId", _nodeId},
			};

			int counter = 0;
			foreach (var profilesId in profilesIds)
			{
				parameters.Add($"@pId{counter++}", profilesId);
			}

			var condition = string.Join(", ", Enumerable.Range(0, profilesIds.Count()).Select(k => $"@pId{k}")) ?? "";
		
			// tagN ranges over every profile whose active final test is tag-generated, not only
			// the listed ones. Only the paired profile pid is restricted to the list, and it must
			// carry the tag and have an active untagged final test or any active course.
			var query = $@"
WITH activeMaterials AS (
  SELECT b.uniqueid, m.coursesource, b.tagid, b.profileid, b.createdbyusermaterialbranchtype
    FROM ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon 
   WHERE aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL 
   AND b.uniqueid = aon.materialuniqueid 
),
tagN AS (
SELECT t.""name"", t.id, p.finaltestid, p.id AS spid
  FROM profile p, ""CalvanexCatalogue"".tags t, activeMaterials am
 WHERE p.finaltestid = am.uniqueid  
   AND am.coursesource = 'GeneratedFromTag'
   AND am.tagid = t.id 
)
SELECT tagN.spid, p.id AS pid
  FROM profile p, tagN
 WHERE POSITION(('#**#'|| tagN.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0
   AND p.id IN ({condition})
   AND (EXISTS (SELECT 1 FROM activeMaterials am WHERE am.uniqueid = p.finaltestid AND am.tagid IS NULL)
   	    OR 
   	    EXISTS (SELECT 1 FROM activeMaterials am, profilecourse pc WHERE am.uniqueid = pc.materialid AND p.id = pc.profileid))";

			// Rows are grouped by the profile owning the tag final test. Rows (5,7), (5,9), (6,7)
			// give {5: [7, 9], 6: [7]}, and profiles with no match have no key.
			return _nativeDbConnection.GetList(query, parameters, reader => new { spid = reader.GetInt32(0), pid = reader.GetInt32(1) })
									  .GroupBy(x => x.spid)
									  .ToDictionary(k => k.Key, v => v.Select(x => x.pid).ToList());
		}

		/// <summary>
		/// Gets all paths for the specified tag identifier and profiles identifiers.
		/// </summary>
		/// <param name="tagId">The tag identifier.</param>
		/// <param name="profilesIds">The profiles identifiers.</param>
		/// <returns>The paths as IEnumerable.</returns>
		public IEnumerable<string> GetAllPaths(int tagId, IEnumerable<int> profilesIds)
		{
			if (!profilesIds.Any())
			{
				return Enumerable.Empty<string>();
			}
			
			var parameters = new Dictionary<string, object>
			{
				{"@tagId", tagId},
				{"@nodeId", _nodeId},
			};

			int counter = 0;
			foreach (var profilesId in profilesIds)
			{
				parameters.Add($"@pId{counter++}", profilesId);
			}
			var condition = string.Join(", ", Enumerable.Range(0, profilesIds.Count()).Select(k => $"@pId{k}")) ?? "";
		
			// This is the same matching as the single-argument GetAllPaths, but limited to the
			// listed profiles and with DISTINCT, so each file name appears once.
			var query = $@"

SELECT DISTINCT m.filename 
  FROM profile p,
       profilecourse pc, 
       ""CalvanexCatalogue"".tags t, 
       ""CalvanexCatalogue"".branches b, 
       ""CalvanexCatalogue"".materials m, 
       ""CalvanexCatalogue"".activematerialsonnodes aon
 WHERE t.id = @tagId
   AND p.id IN ({condition})
   AND POSITION(('#**#'|| t.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0
   AND pc.profileid = p.id 
   AND pc.materialid = b.uniqueid  
   AND b.uniqueid = aon.materialuniqueid 
   AND aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.coursesource != 'GeneratedFromTag'
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL";

			return _nativeDbConnection.GetList(query, parameters, reader => reader.GetString(0)).ToList();
		}

		/// <summary>
		/// Gets the associated profiles.
		/// </summary>
		/// <param name="profileId">The profile identifier.</param>
		/// <param name="profilesIds">The profiles identifiers.</param>
		/// <returns>The profile IDs that matched the specified conditions.</returns>
		public IEnumerable<int> GetAssociatedProfiles(int profileId, IEnumerable<int> profilesIds)
		{
			if (!profilesIds.Any())
			{
				return Enumerable.Empty<int>();
			}

			var parameters = new Dictionary<string, object>
			{
				{"@profileId", profileId},
				{"@nodeId", _nodeId},
			};

			int counter = 0;
			foreach (var profilesId in profilesIds)
			{
				parameters.Add($"@pId{counter++}", profilesId);
			}
			var condition = string.Join(", ", Enumerable.Range(0, profilesIds.Count()).Select(k => $"@pId{k}")) ?? "";
		
			// p0 supplies the tag through its active tag-generated final test, and each listed
			// profile carrying that tag's name is returned once. If @profileId has no such final
			// test, the join yields nothing and the result is empty.
			var query = $@"
SELECT DISTINCT p.id
  FROM profile p0, 
       profile p,
       ""CalvanexCatalogue"".tags t, 
       ""CalvanexCatalogue"".branches b, 
       ""CalvanexCatalogue"".materials m, 
       ""CalvanexCatalogue"".activematerialsonnodes aon
 WHERE p0.id = @profileId
   AND p.id IN ({condition})
   AND p0.finaltestid = b.uniqueid  
   AND b.uniqueid = aon.materialuniqueid 
   AND aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.coursesource = 'GeneratedFromTag'
   AND b.tagid = t.id 
   AND POSITION(('#**#'|| t.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0";
			return _nativeDbConnection.GetList(query, parameters, (IDataReader reader) => reader.GetInt32(0)).ToList();
		}

		/// <summary>
		/// Gets the next date for profile according final test by tag result.
		/// </summary>
		/// <param name="profileId">The profile identifier.</param>
		/// <param name="employeeId">The employee identifier.</param>
		/// <param name="doNotInheritIndirectProfiles">if set to <c>true</c> [do not inherit indirect profiles].</param>
		/// <returns>The next date.</returns>
		public DateTime GetNextDateForProfileAccordingFinalTestByTagResult(int profileId, Guid employeeId, bool doNotInheritIndirectProfiles)
		{
			var parameters = new Dictionary<string, object>
			{
				{"@profileId", profileId},
				{"@nodeId", _nodeId},
				{"@employeeId", employeeId},
			};

			// The fragment refers to @employeeId, which is why that parameter is bound above.
			var employeeProfilesCondition = GetEmployeeProfilesPart(doNotInheritIndirectProfiles);

			// tagN keeps the employee's profiles whose active final test is tag-generated, and
			// profileWithFianlTest narrows them to tags that @profileId carries. For each one,
			// nextdate is taken from the employee's last scheduled exam: its NextDate, or else
			// DatePassed plus one day when periodicity is 0, or else DatePassed plus periodicity
			// months. pnextdate is today plus one day, or today plus @profileId's periodicity in
			// months. Example: passed 3 months ago with periodicity 12 gives a nextdate 9 months
			// ahead, which is earlier than the 12 months ahead for a 12-month profile, so it is
			// returned.
			var query = $@"
WITH employeeProfile AS (
  {employeeProfilesCondition}
),
activeMaterials AS (
  SELECT b.uniqueid, m.coursesource, b.tagid, b.profileid, b.createdbyusermaterialbranchtype
    FROM ""CalvanexCatalogue"".branches b, ""CalvanexCatalogue"".materials m, ""CalvanexCatalogue"".activematerialsonnodes aon 
   WHERE aon.nodeid = @nodeId
   AND aon.isturnedon
   AND aon.concretematerialid = m.id 
   AND m.materialtype = 'Course'
   AND m.filename IS NOT NULL 
   AND b.uniqueid = aon.materialuniqueid 
),
tagN AS (
SELECT t.""name"", t.id, p.finaltestid, p.id AS spid, p.Periodicity
  FROM profile p, ""CalvanexCatalogue"".tags t, activeMaterials am, employeeProfile ep
 WHERE p.finaltestid = am.uniqueid  
   AND am.coursesource = 'GeneratedFromTag'
   AND am.tagid = t.id
   AND p.id = ep.ProfileId
),
profileWithFianlTest AS (
  SELECT tagN.spid AS pid, tagN.Periodicity
    FROM profile p, tagN
   WHERE p.id = @profileId
     AND POSITION(('#**#'|| tagN.""name"" ||'#**#') IN ('#**#' || p.tags || '#**#')) > 0
),
tagprofileWithNextDate AS (
  SELECT pwt.pid, 
	     (CASE
	       WHEN le.NextDate IS NOT NULL THEN le.NextDate
	       WHEN le.DatePassed IS NOT NULL AND pwt.Periodicity = 0 THEN date(le.DatePassed) +INTERVAL '1' DAY
	       WHEN le.DatePassed IS NOT NULL THEN date(le.DatePassed) +(pwt.Periodicity || ' month')::INTERVAL
	       ELSE null 
	     END) AS nextdate, 
	     (CASE 
  	     	WHEN p.Periodicity = 0 THEN date('now') + INTERVAL '1' DAY
  	     	ELSE date('now') +(p.Periodicity || ' month')::INTERVAL
 	      END) AS pnextdate
	FROM profileWithFianlTest pwt, lastscheduledexam le, profile p
   WHERE pwt.pid = le.concreteprofileid
	 AND p.id = @profileId
     AND le.concreteemployeeid = @employeeId
)
SELECT t.nextdate
  FROM tagprofileWithNextDate t
 WHERE t.nextdate IS NOT NULL
   AND t.nextdate < pnextdate";

			// With no qualifying row, FirstOrDefault returns default(DateTime), so callers must
			// read that value as "no earlier date". The query has no ORDER BY, so when several
			// rows qualify, whichever row the database returns first is used.
			return _nativeDbConnection.GetList(query, parameters, reader => reader.GetDateTime(0)).ToList().FirstOrDefault();
		}

		#endregion

		#region Private

		/// <summary>
		/// Gets the query part that selects the employee's profiles.
		/// </summary>
		/// <param name="doNotInheritIndirectProfiles">if set to <c>true</c> [do not inherit indirect profiles].</param>
		/// <returns>The employee profiles query part.</returns>
		private string GetEmployeeProfilesPart(bool doNotInheritIndirectProfiles)
		{
			// The direct employee-to-profile links are always included.
			string employeeProfilesQuery = $@"
  SELECT ep.ProfileId
    FROM Employee___Profile ep
   WHERE ep.EmployeeId = @employeeId";
			// Unless indirect inheritance is turned off, profiles reached through the employee's
			// group, company and appointments are added. UNION removes ids that are reached by
			// more than one route.
			if (!doNotInheritIndirectProfiles)
			{
				employeeProfilesQuery += $@"
  UNION 
  SELECT gp.ProfileId
    FROM Employee e,  Group___Profile gp  
   WHERE e.GroupId = gp.GroupId 
     AND e.Id = @employeeId
  UNION
  SELECT cp.ProfileId
    FROM Employee e, Company___Profile cp
   WHERE e.CompanyId = cp.CompanyId
     AND e.Id = @employeeId
  UNION
  SELECT ap.ProfileId
    FROM Employee e, Appointment___Profile ap, Appointment___Employee ae
   WHERE e.Id = ae.EmployeeId
     AND ae.AppointmentId = ap.AppointmentId
     AND e.Id = @employeeId
";
			}

			return employeeProfilesQuery;
		}

		#endregion
	}
}
