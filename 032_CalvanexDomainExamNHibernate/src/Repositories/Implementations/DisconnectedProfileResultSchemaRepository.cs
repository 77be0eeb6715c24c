/*
 * Builds and runs one SQL read over the ProfileResults table that returns exam results joined with
 * cached employee, profile, placement, company and group rows, plus profile tags. GetAll takes an
 * optional filter from its params and builds the query from four parts in a fixed order: the
 * SELECT, MakeWhereClause, MakeOrderByClause and an OFFSET/FETCH page. Each row is then mapped by
 * column position into a ProfileResultSchema with nested schema objects. Filter text goes into
 * string literals through EscapeLiteral, and the caller's sort name becomes one of a few fixed
 * column expressions.
 */
namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Text;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Extensions;
    using Schema;

    /// <summary>
    /// DisconnectedProfileResultSchemaRepository class.
    /// </summary>
    public class DisconnectedProfileResultSchemaRepository : BaseReadDisconnectedEntityRepositoryWithParams<ProfileResultSchema>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisconnectedProfileResultSchemaRepository"/> class.
        /// </summary>
        /// <param name="nativeDbConnection">Represents a native database connection.</param>
        public DisconnectedProfileResultSchemaRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "ProfileResults") { }

        /// <summary>
        /// Gets all entities.
        /// </summary>
        /// <param name="params">Represents array of params.</param>
        /// <returns>Returns collection with all entities of specified type.</returns>
        public override ICollection<ProfileResultSchema> GetAll(params object[] @params)
        {
            // The reader mapping below reads columns by position, 0 to 31, so adding, removing or
            // reordering a column here means renumbering every reader index. Tables joined with
            // LEFT JOIN can return NULL in their columns, which is why the mapping checks
            // IsDBNull.
            var query = @"
SELECT
  pr.Id,
  ce.Surname,
  ce.Name,
  ce.ThirdName,
  ce.Positions,
  cp.AlternativeName,
  cp.Name,
  DatePassed,
  PreviousDate,
  cp.isPreliminaryExamRequired,
  cpl.Name,
  pr.ConcreteEmployeeId,
  pr.ProtocolNumber,
  ce.snils,
  ce.birthday,
  ce.additionalproperty_0,
  ce.additionalproperty_1,
  ce.additionalproperty_2,
  ce.additionalproperty_3,
  ce.additionalproperty_4,
  ce.Number,
  cp.ExamArea,
  cc.Name,
  cc.INN,
  cg.Id,
  cg.Prefix,
  cg.Name,
  cg.Description,
  cg.Examperiodbegin,
  cg.Examperiodend,
  ce.citizenship,
  ce.identificationnumber
FROM " + _table + @" AS pr 
INNER JOIN CachedEmployees AS ce ON ce.Id = pr.EmployeeId 
INNER JOIN CachedProfiles AS cp ON cp.Id = pr.ProfileId
LEFT JOIN CachedPlacements AS cpl ON ce.PlacementId = cpl.Id
LEFT JOIN Profile AS p ON p.Name = cp.Name
LEFT JOIN cachedcompanies AS cc ON cc.Id = ce.Companyid
LEFT JOIN cachedgroups AS cg ON cg.Id = pr.groupid
";

            // The filter may be null, and each later step allows for that: no page, the default
            // WHERE, and name-only ordering.
            var filter = TryGetDisorderedParamOrDefault<DisconnectedProfileResultSchemaFilter>(@params);
            var pagingQueryPart = string.Empty;
            if (filter != null)
            {
                // RangeBegin and RangeEnd are 1-based and inclusive, while OFFSET is 0-based. For
                // example, RangeBegin 21 and RangeEnd 40 give OFFSET 20 ROWS FETCH NEXT 20 ROWS
                // ONLY. A bound of zero or less is turned into 0.
                pagingQueryPart = string.Format("OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY",
                    filter.RangeBegin > 0 ? filter.RangeBegin - 1 : 0,
                    filter.RangeEnd > 0 ? filter.RangeEnd - filter.RangeBegin + 1 : 0);
            }

            // The parts are joined in this order because OFFSET/FETCH must follow ORDER BY, which
            // in turn follows WHERE. Text columns that are NULL become empty strings, nullable
            // dates stay null, and a missing group gets Id 0 and default(DateTime) periods.
            // ConcreteEmployeeId (column 11) is read with no NULL check, so it must always be
            // present.
            return _nativeDbConnection
                  .GetList(
                      query + " " +
                      MakeWhereClause(filter) + " " +
                      MakeOrderByClause(filter?.SortColumn, filter != null && filter.SortAsc) + " " +
                      pagingQueryPart,
                      reader => new ProfileResultSchema
                      {
                          Id = reader.GetInt32(0),
                          DatePassed = reader.IsDBNull(7) ? (DateTime?)null : reader.GetDateTime(7),
                          PreviousDate = reader.IsDBNull(8) ? (DateTime?)null : reader.GetDateTime(8),
                          EmployeeMapped = new CachedEmployeeSchema
                          {
                              Surname = !reader.IsDBNull(1) ? reader.GetString(1) : string.Empty,
                              Name = !reader.IsDBNull(2) ? reader.GetString(2) : string.Empty,
                              ThirdName = !reader.IsDBNull(3) ? reader.GetString(3) : string.Empty,
                              Positions = !reader.IsDBNull(4) ? reader.GetString(4) : string.Empty,
                              PlacementMapped = new CachedPlacementSchema
                              {
                                  Name = !reader.IsDBNull(10) ? reader.GetString(10) : string.Empty
                              },
                              Snils = !reader.IsDBNull(13) ? reader.GetString(13) : string.Empty,
                              Birthday = reader.IsDBNull(14) ? (DateTime?)null : reader.GetDateTime(14),
                              Citizenship = !reader.IsDBNull(30) ? reader.GetString(30) : string.Empty,
                              IdentificationNumber = !reader.IsDBNull(31) ? reader.GetString(31) : string.Empty,
                              AdditionalProperty_0 = !reader.IsDBNull(15) ? reader.GetString(15) : string.Empty,
                              AdditionalProperty_1 = !reader.IsDBNull(16) ? reader.GetString(16) : string.Empty,
                              AdditionalProperty_2 = !reader.IsDBNull(17) ? reader.GetString(17) : string.Empty,
                              AdditionalProperty_3 = !reader.IsDBNull(18) ? reader.GetString(18) : string.Empty,
                              AdditionalProperty_4 = !reader.IsDBNull(19) ? reader.GetString(19) : string.Empty,
                              Number = !reader.IsDBNull(20) ? reader.GetString(20) : string.Empty,
                              CompanyMapped = new CachedCompanySchema
                              {
                                  Name = !reader.IsDBNull(22) ? reader.GetString(22) : string.Empty,
                                  INN = !reader.IsDBNull(23) ? reader.GetString(23) : string.Empty
                              }
                          },
                          ProfileMapped = new CachedProfileSchema
                          {
                              Name = !reader.IsDBNull(6) ? reader.GetString(6) : string.Empty,
                              AlternativeName = !reader.IsDBNull(5) ? reader.GetString(5) : string.Empty,
                              IsPreliminaryExamRequired = !reader.IsDBNull(9) ? reader.GetBoolean(9) : false,
                              ExamArea = !reader.IsDBNull(21) ? reader.GetString(21) : string.Empty
                          },
                          ConcreteEmployeeId = reader.GetGuid(11),
                          ProtocolNumber = !reader.IsDBNull(12) ? reader.GetString(12) : string.Empty,
                          GroupMapped = new CachedGroupSchema
                          {
                              Id = !reader.IsDBNull(24) ? reader.GetInt32(24) : default(int),
                              Prefix = !reader.IsDBNull(25) ? reader.GetString(25) : string.Empty,
                              Name = !reader.IsDBNull(26) ? reader.GetString(26) : string.Empty,
                              Description = !reader.IsDBNull(27) ? reader.GetString(27) : string.Empty,
                              ExamPeriodBegin = reader.IsDBNull(28) ? default(DateTime) : reader.GetDateTime(28),
                              ExamPeriodEnd = reader.IsDBNull(29) ? default(DateTime) : reader.GetDateTime(29),
                          }
                      })
                  .ToList();
        }

        /// <summary>
        /// Makes sql where clause.
        /// </summary>
        /// <param name="filter">Represents filter.</param>
        /// <returns>Returns sql where clause.</returns>
        protected string MakeWhereClause(DisconnectedProfileResultSchemaFilter filter)
        {
            // Every query returned by this method keeps this base condition, so temporary and
            // deleted results are always left out.
            const string DefaultWhere = "WHERE pr.IsTemporary = false AND pr.IsDeleted = false";

            if (filter == null)
            {
                return DefaultWhere;
            }

            // Each entry becomes one predicate, and the predicates are joined with AND after the
            // default condition.
            var conditions = new Collection<string>();

            if (!string.IsNullOrWhiteSpace(filter.EmployeeFullName))
            {
                // This is a case-insensitive substring match on "Surname Name ThirdName". A null
                // ThirdName is replaced by an empty string so the concatenation does not become
                // NULL.
                conditions.Add("LOWER(ce.Surname || ' ' || ce.Name || ' ' || COALESCE(ce.ThirdName::text, '')) LIKE '%" + EscapeLiteral(filter.EmployeeFullName.ToLower()) + "%'");
            }

            if (!string.IsNullOrWhiteSpace(filter.ProfileNames))
            {
                // ProfileNames holds several names separated by "#*#". It is escaped and
                // lowercased first, then split. For example, "A#*#b" becomes LOWER(cp.Name) IN
                // ('a', 'b').
                conditions.Add(@"
                    LOWER(cp.Name) IN (
                        '" + string.Join("', '", EscapeLiteral(filter.ProfileNames.ToLower()).Split(new[] { "#*#" })) + @"'
                    )");
            }

            if (filter.ProfileIds != null && filter.ProfileIds.Any())
            {
                conditions.Add("pr.concreteprofileid IN (" + string.Join(", ", filter.ProfileIds) + ")");
            }

            // The group and study-flow lists count as set only if they hold at least one id other
            // than zero or Guid.Empty.
            var hasGroupIds = filter.GroupIds?.Any(g => g != 0) ?? false;
            var hasstudyFlowIds = filter.StudyFlowIds?.Any(s => s != Guid.Empty) ?? false;

            if (hasGroupIds || hasstudyFlowIds)
            {
                // This subquery limits results to active employees. The study-flow join is added
                // only when study-flow ids are used, so a group-only filter reads Employee alone.
                conditions.Add(@"pr.ConcreteEmployeeId IN (
SELECT DISTINCT(e.id)
FROM Employee e
" + (hasstudyFlowIds ? "LEFT JOIN studyflow___employee se ON e.id = se.EmployeeId" : string.Empty) + @"
WHERE
    IsActive = true
    " + (hasGroupIds ? "AND e.GroupId IN (" + string.Join(", ", filter.GroupIds) + ")" : string.Empty) + @"
    " + (hasstudyFlowIds ? "AND se.StudyflowId IN ('" + string.Join("', '", filter.StudyFlowIds) + "')" : string.Empty) + ")");
            }

            if (filter.DateBegin != null)
            {
                // DatePassed is cut to its date before comparing, so both bounds take in whole
                // days. A result passed in the afternoon of the DateEnd day still matches the
                // upper bound.
                conditions.Add("(date(pr.DatePassed))::timestamp >= '" + TryConvertDateTimeToStringOrEmpty(filter.DateBegin) + "'");
            }

            if (filter.DateEnd != null)
            {
                conditions.Add("(date(pr.DatePassed))::timestamp <= '" + TryConvertDateTimeToStringOrEmpty(filter.DateEnd) + "'");
            }

            // Both adds no condition. Preliminary requires the flag to be true, and any other
            // value requires it to be false.
            if (filter.ProfileType != Domain.LearningCenter.Reporting.ProfileType.Both)
            {
                conditions.Add("cp.IsPreliminaryExamRequired = '" + (filter.ProfileType == Domain.LearningCenter.Reporting.ProfileType.Preliminary ? "true" : "false") + "'");
            }

            if (!string.IsNullOrWhiteSpace(filter.ProtocolNumber))
            {
                conditions.Add("lower(pr.ProtocolNumber) LIKE '%" + EscapeLiteral(filter.ProtocolNumber.ToLower().Trim()) + "%'");
            }

            if (!string.IsNullOrWhiteSpace(filter.ProfileTags))
            {
                var tagsConditions = new Collection<string>();
                foreach (var tag in filter.ProfileTags.Split(new[] { Domain.LearningCenter.Entities.Profile.ProfileTagsSeparator }))
                {
                    // The tag list and each tag are wrapped in the separator, so a tag matches
                    // only a whole entry. A tag that is only the start of a longer stored tag does
                    // not match, and wrapping p.Tags lets the first and last entries match too.
                    // When no Profile row joins, p.Tags is NULL and the comparison does not match.
                    tagsConditions.Add("('" + Domain.LearningCenter.Entities.Profile.ProfileTagsSeparator + @"' || p.Tags || '" + Domain.LearningCenter.Entities.Profile.ProfileTagsSeparator + "') LIKE '%" + Domain.LearningCenter.Entities.Profile.ProfileTagsSeparator + EscapeLiteral(tag) + Domain.LearningCenter.Entities.Profile.ProfileTagsSeparator + "%'");
                }

                // Tags are combined with OR inside parentheses, so a result matches if any tag is
                // present, while the group as a whole is still ANDed with the other conditions.
                conditions.Add("(" + string.Join(" OR ", tagsConditions) + ")");
            }

            if (!filter.ShowEmployeeWithoutGroup)
            {
                // When employees without a group are not shown, anonymous cached employees are
                // left out.
                conditions.Add("ce.IsAnonymous = false");
            }

            if (filter.IsPassed.HasValue)
            {
                conditions.Add(string.Format("pr.IsPassed = {0}", filter.IsPassed.Value));
            }

            if (filter.WithoutProtocolNumber)
            {
                conditions.Add("(pr.ProtocolNumber IS NULL OR pr.ProtocolNumber = '')");
            }

            if (filter.WithoutProtocolFile)
            {
                conditions.Add("(pr.ProtocolPath IS NULL OR pr.ProtocolPath = '')");
            }

            // The attempts-exceeded option and each proctoring status selected in the flags are
            // collected here as alternatives. They are later joined by OR into one parenthesized
            // condition.
            var additionFilter = new StringBuilder();

            if (filter.ShowAttemptsExceeded)
            {
                additionFilter.AppendLine(string.Format("pr.ExamType = {0}", (int)ProfileExamType.ExceededAttemptsReason));
            }

            if (filter.ProctoringStatusType.HasFlag(ProctoringStatusType.Ban))
            {
                // " OR " is written only when an earlier alternative exists, so the group never
                // starts with an operator.
                if (additionFilter.Length > 0)
                {
                    additionFilter.AppendLine(" OR ");
                }

                // Banned means NotApprovedByProctoring is explicitly true. When that column is
                // NULL, it also means at least one linked attempt, other than attempt type 6, has
                // a non-NULL proctoring status that is not true.
                additionFilter.AppendLine(@"(
(pr.NotApprovedByProctoring IS NOT NULL AND pr.NotApprovedByProctoring = true) 
OR (EXISTS (
	        SELECT 1 
	        FROM profileresultattempts AS pra 
	        JOIN attempts AS at ON pra.examattemptschemaid = at.id 
	        WHERE pra.profileresultschemaid = pr.id
            AND at.attempttype <> 6
	        AND at.proctoringstatus <> true 
	        AND at.proctoringstatus IS NOT NULL)
    AND pr.notapprovedbyproctoring IS NULL))
");
            }

            if (filter.ProctoringStatusType.HasFlag(ProctoringStatusType.Approved))
            {
                if (additionFilter.Length > 0)
                {
                    additionFilter.AppendLine(" OR ");
                }

                // Approved means NotApprovedByProctoring is explicitly false. When that column is
                // NULL, it also means at least one linked attempt exists and none of those
                // attempts, other than type 6, has a false or NULL proctoring status.
                additionFilter.AppendLine(@"(
(pr.NotApprovedByProctoring IS NOT NULL AND pr.NotApprovedByProctoring = false) 
OR (NOT EXISTS (
	            SELECT 1 
	            FROM profileresultattempts AS pra 
	            JOIN attempts AS at ON pra.examattemptschemaid = at.id 
	            WHERE pra.profileresultschemaid = pr.id
                AND at.attempttype <> 6
                AND (at.ProctoringStatus = false OR at.ProctoringStatus IS NULL))
    AND pr.NotApprovedByProctoring IS NULL
    AND EXISTS (SELECT 1 FROM profileresultattempts AS pra WHERE pra.profileresultschemaid = pr.id)))
");
            }

            if (filter.ProctoringStatusType.HasFlag(ProctoringStatusType.Processing))
            {
                if (additionFilter.Length > 0)
                {
                    additionFilter.AppendLine(" OR ");
                }

                // Processing means no explicit proctoring verdict and no linked attempt, other
                // than type 6, with a proctoring status set yet.
                additionFilter.AppendLine(@"(
pr.NotApprovedByProctoring IS NULL 
AND NOT EXISTS (
	            SELECT 1 
	            FROM profileresultattempts AS pra 
	            JOIN attempts AS at ON pra.examattemptschemaid = at.id 
	            WHERE pra.profileresultschemaid = pr.id
                AND at.attempttype <> 6
                AND at.ProctoringStatus IS NOT NULL))
");
            }

            if (filter.ProctoringStatusType.HasFlag(ProctoringStatusType.Expired))
            {
                if (additionFilter.Length > 0)
                {
                    additionFilter.AppendLine(" OR ");
                }

                // This is the same test as Processing, but it also leaves out results whose exam
                // type is ExceededAttemptsReason.
                additionFilter.AppendLine(string.Format(@"(
pr.NotApprovedByProctoring IS NULL
AND pr.ExamType <> {0}
AND NOT EXISTS (
	            SELECT 1 
	            FROM profileresultattempts AS pra 
	            JOIN attempts AS at ON pra.examattemptschemaid = at.id 
	            WHERE pra.profileresultschemaid = pr.id
                AND at.attempttype <> 6
                AND at.ProctoringStatus IS NOT NULL))
", (int)ProfileExamType.ExceededAttemptsReason));
            }

            if (additionFilter.Length > 0)
            {
                // The parentheses keep the ORs inside this group, so they cannot loosen the AND
                // conditions around it.
                conditions.Add("(" + additionFilter.ToString() + ")");
            }

            if (!string.IsNullOrWhiteSpace(filter.SnilsValue))
            {
                // This is a case-insensitive substring match on the trimmed Snils column, with the
                // search text also trimmed.
                conditions.Add("Lower(Trim(Snils)) LIKE '%" + EscapeLiteral(filter.SnilsValue.ToLower().Trim()) + "%'");
            }

            // A filter that sets nothing still returns only the default condition.
            if (conditions.Any())
            {
                return DefaultWhere + " AND " + string.Join(" AND ", conditions);
            }

            return DefaultWhere;
        }

        /// <summary>
        /// Makes order by clause.
        /// </summary>
        /// <param name="sortColumn">Represents sort column.</param>
        /// <param name="sortAsc">Represents sort asc.</param>
        protected string MakeOrderByClause(string sortColumn, bool sortAsc)
        {
            string additionalColumn = string.Empty;
            // The caller's sort name only picks one of the fixed expressions below and is never
            // put into the SQL itself. An unknown name adds nothing.
            if (!string.IsNullOrEmpty(sortColumn))
            {
                switch (sortColumn)
                {
                    case "DatePassed":
                        additionalColumn = "pr.DatePassed";
                        break;
                    case "ProfileName":
                        additionalColumn = "cp.Name";
                        break;
                    case "ProtocolNumber":
                        additionalColumn = "pr.ProtocolNumber";
                        break;
                }

                // For example, "ProtocolNumber" with sortAsc false gives ", pr.ProtocolNumber DESC
                // ".
                additionalColumn = !string.IsNullOrEmpty(additionalColumn) ? ", " + additionalColumn + " " + (sortAsc ? "ASC" : "DESC") + " " : string.Empty;
            }

            // Results are always sorted by lowercased full name ascending first. The chosen column
            // only orders rows that share the same name.
            return "ORDER BY LOWER(ce.Surname || ' ' || ce.Name || ' ' || COALESCE(ce.ThirdName::text, '')) ASC " + additionalColumn + " ";
        }

        /// <summary>
        /// Escapes a value for use inside an sql string literal.
        /// </summary>
        /// <param name="value">Represents value.</param>
        /// <returns>Returns escaped value.</returns>
        private static string EscapeLiteral(string value)
        {
            // Single quotes are doubled for a SQL string literal, so O'Neil becomes O''Neil. Null
            // stays null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
