/*
 * Builds the PostgreSQL text and named parameters for listing exam attempts, plus the ORDER BY and
 * OFFSET/FETCH clauses used to page them. BuildWithParts turns an ExtendedAttemptFilter into SQL
 * fragments and splices them into a fixed template. The template is two CTE bodies:
 * cachedEmployeeView, then resultTable, which unions regular attempts with rows of attempt type 6.
 * ModifyPagingValues rewrites a GroupingPagingValues so rows are grouped per employee.
 * GenerateOrderByPart and GenerateRangePart then read that object, including the fields
 * ModifyPagingValues set, to build the sorting and paging tail. The only shared state is the
 * paging object the caller passes along, because these methods write default values back into it.
 */
namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    #region using

    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Calvanex.Domain.Common;
    using Calvanex.Domain.Exam.Attempts;
    using JALNOTIX.Core.Extensions;
    using Attempt = Calvanex.I18N.Domain.Attempt;

    #endregion

    /// <summary>
    /// Stateless base for attempt repositories: it keeps no fields besides a constant, and each
    /// helper only builds strings from its arguments.
    /// </summary>
    public abstract class DisconnectedExamAttemptBaseRepository
    {
        /// <summary>
        /// Fallback sort column. ModifyPagingValues uses it when no sort column is left, and
        /// GenerateOrderByPart uses it when the requested column is not a plain identifier.
        /// </summary>
        private const string DefaultSortColumn = "MaterialFullName";

        protected (string, Dictionary<string, object>) BuildWithParts(
            ExtendedAttemptFilter filter,
            bool extended)
        {
            var subQuerieUnionAllTypeResponsiblesFilter = string.Empty;
            // Keys carry the '@' prefix and must be unique because Dictionary.Add throws on a
            // duplicate. Each list therefore gets its own numbered prefix, such as @atype0,
            // @cname0, @mname0 or @gId0.
            var sqlParams = new Dictionary<string, object>();
            // Holds the shared WHERE clause. It is spliced after both the t1 and t2 derived
            // tables, so its column names must exist in both SELECT lists.
            var sb = new StringBuilder();
            var subQuerieProfiles = string.Empty;
            var subQuerieFilterByMaterial = string.Empty;
            var subQuerieFilterByCourse = string.Empty;
            var subQuerieFilterByCourseStrict = string.Empty;
            var subQuerieUnionAll = string.Empty;
            var subQuerieProfileResults = string.Empty;
            // These three start as the keyword LEFT before a JOIN in the template. Emptying one
            // leaves a plain JOIN, which is an inner join, so attempts with no matching row are
            // dropped.
            var subQuerieInnerJoin = "LEFT";
            var subQueriAtIds = "LEFT";
            var subQueriePossibleCountCourses = "LEFT";
            var subQuerieStudyFlowIds = string.Empty;
            var subQuerieFilterByPlacementStrict = string.Empty;
            var subQuerieExaminingDelegations = string.Empty;
            var employeeViewUnion = string.Empty;
            var employeeView = string.Empty;
            var subQuerieFilterByResp = string.Empty;
            // Separates several values packed into one filter string. For example, "A#*#B" becomes
            // two parameters.
            var delimiter = @"#*#";
            var byOperation = filter.OperationId != System.Guid.Empty;
            // When cleared, the attempt type 6 branch is not appended to the union at all.
            var addWebMParam = true;

            // Operation mode ignores every other filter field and keeps only primary attempts
            // recorded for that operation.
            if (byOperation)
            {
                sqlParams.Add("@operationId", filter.OperationId);

                // sb is still empty here, so the clause opens with WHERE.
                if(sb.Length == 0)
                {
                    sb.AppendLine($" WHERE id IN (SELECT attemptid FROM report_operation WHERE operationid = @operationId AND isprimaryattempt = TRUE)");
                }
            } 
            else
                if (filter.AllEntities)
                {
                    // AttemptTypes must be non-null. Two types bind @atype0 and @atype1 as ints
                    // and give "WHERE AttemptType IN (@atype0, @atype1)"; every later filter
                    // appends with AND.
                    for (int i = 0; i < filter.AttemptTypes.Count(); i++)
                        sqlParams.Add(string.Format("@atype{0}", i), (int)filter.AttemptTypes[i]);
                    sb.AppendLine(" WHERE AttemptType IN (" + string.Join(", ", Enumerable.Range(0, filter.AttemptTypes.Count()).Select(k => string.Format("@atype{0}", k))) + ")");

                    if (filter.IsFinished != null)
                    {
                        sqlParams.Add("@isfinished", filter.IsFinished.Value);
                        sb.AppendLine($" AND IsFinished = @isfinished");
                    }

                    // Case-insensitive substring match on the trimmed name.
                    if (!string.IsNullOrWhiteSpace(filter.EmployeeFullName))
                    {
                        sqlParams.Add("@employeefullname", filter.EmployeeFullName.Trim());
                        sb.AppendLine(" AND LOWER(employeefullname) LIKE ( '%' || LOWER(@employeefullname) || '%') ");
                    }

                    if (!string.IsNullOrWhiteSpace(filter.EmployeeCompany))
                    {
                        // Stays empty unless the delimiter is present; MultiplyCompanies uses it
                        // to choose between the numbered list and the single parameter.
                        var companies = System.Array.Empty<string>();
                        if (filter.EmployeeCompany.Contains(delimiter))
                        {
                            // Values are lower-cased before splitting, and the column is wrapped
                            // in LOWER, so the match ignores case. For example, "Alpha#*#Beta"
                            // binds @cname0='alpha' and @cname1='beta'.
                            companies = filter.EmployeeCompany
                                .ToLower()
                                .Split(new[] { delimiter });
                            var i = 0;

                            foreach (var company in companies)
                            {
                                sqlParams.Add(string.Format("@cname{0}", i++), company);
                            }
                        }
                        else
                        {
                            sqlParams.Add("@employeecompany", filter.EmployeeCompany.ToLower());
                        }

                        // The filter type decides how the bound value is compared; a type not
                        // listed here adds no company condition at all.
                        switch (filter.CompanyFilterType)
                        {
                            case CompanyFilterType.Contains:
                                sb.AppendLine(" AND LOWER(employeecompanyname) LIKE ( '%' || LOWER(@employeecompany) || '%')");
                                break;

                            case CompanyFilterType.MultiplyCompanies:
                                // With split names this gives "IN (@cname0, @cname1)"; without the
                                // delimiter it falls back to "IN (@employeecompany)", which is an
                                // exact lower-case match.
                                sb.AppendLine(
                                    " AND LOWER(employeecompanyname) IN (" + (companies.Any() ? string.Join(
                                        ", ",
                                        Enumerable.Range(0, companies.Count()).Select(k => string.Format("@cname{0}", k))) : "@employeecompany") + ")");
                                break;

                            case CompanyFilterType.EqualWithoutTrim:
                                // Exact equality ignoring case; the value was lower-cased but not
                                // trimmed, so surrounding spaces must match too.
                                sb.AppendLine(" AND LOWER(employeecompanyname) = LOWER(@employeecompany)");
                                break;
                        }
                    }

                    // The placement test is attached to the ON clause of the placement join.
                    // Emptying the join prefix makes that join inner, so attempts whose placement
                    // name does not contain the text drop out of both branches.
                    if (!string.IsNullOrWhiteSpace(filter.EmployeePlacement))
                    {
                        subQueriePossibleCountCourses = string.Empty;
                        sqlParams.Add("@employeeplacementname", filter.EmployeePlacement);
                        subQuerieFilterByPlacementStrict =
                            " AND LOWER(p.name) LIKE ( '%' || LOWER(@employeeplacementname) || '%')";
                    }

                    if (!string.IsNullOrWhiteSpace(filter.MaterialFullName))
                    {
                        // The list path also runs for FromUI without a delimiter. A lone value
                        // then becomes a one-item exact IN list instead of a substring match.
                        if (filter.MaterialFullName.Contains(delimiter) || filter.FromUI)
                        {
                            var materials = filter.MaterialFullName.Split(new[] { delimiter });
                            var i = 0;
                            foreach (var material in materials)
                            {
                                sqlParams.Add(string.Format("@mname{0}", i++), material);
                            }

                            // Applied only after t1, where materialfullname is the course code and
                            // name joined by a space.
                            subQuerieFilterByMaterial = " AND materialfullname in (" +
                                                          string.Join(
                                                              ", ",
                                                              Enumerable.Range(0, materials.Count()).Select(k => string.Format("@mname{0}", k))) + ")";
                            
                            // The strict option reuses the same test after t2, where
                            // materialfullname is the profile name. Otherwise the type 6 rows are
                            // kept when any course of their profile matches by code and name.
                            if (filter.FilterMaterialByStrictName)
                            {
                                subQuerieFilterByCourseStrict = subQuerieFilterByMaterial;
                            }
                            else
                            {
                                // References cprof, which exists only inside the type 6 branch, so
                                // this fragment is spliced only there.
                                subQuerieFilterByCourse = @" AND EXISTS (
    SELECT 1 
  	FROM cachedcourses cc, cachedprofilecourses cpc
  	WHERE cc.id = cpc.cachedcourseschemaid
  	AND cpc.cachedprofileschemaid = cprof.id
  	AND (cc.code || ' ' || cc.name) in (" + string.Join(
                                ", ",
                                Enumerable.Range(0, materials.Count()).Select(k => string.Format("@mname{0}", k))) + @")
    )";
                            }
                        }
                        else
                        {
                            // Single-value path: a substring match with no LOWER, so unlike the
                            // name filters it respects case.
                            sqlParams.Add("@mname0", filter.MaterialFullName);
                            
                            subQuerieFilterByMaterial = " AND materialfullname LIKE ('%' || @mname0 || '%')";
                            
                            if (filter.FilterMaterialByStrictName)
                            {
                                subQuerieFilterByCourseStrict = subQuerieFilterByMaterial;
                            }
                            else
                            {
                                subQuerieFilterByCourse = @" AND EXISTS (
    SELECT 1 
  	FROM cachedcourses cc, cachedprofilecourses cpc
  	WHERE cc.id = cpc.cachedcourseschemaid
  	AND cpc.cachedprofileschemaid = cprof.id
  	AND (cc.code || ' ' || cc.name) LIKE ('%' || @mname0 || '%')
    )";
                            }
                        }
                    }
                    
                    if (filter.CourseIds != null && filter.CourseIds.Any())
                    {
                        var i = 0;
                        foreach (var material in filter.CourseIds)
                            sqlParams.Add(string.Format("@cId{0}", i++), material);
                      
                        // courseid is the course's uniqueid in both branches, so the ids must be
                        // uniqueids, not row ids.
                        sb.AppendLine(" AND courseid in (" +
                            string.Join(", ", Enumerable.Range(0, filter.CourseIds.Count()).Select(k => string.Format("@cId{0}", k))) + ")");
                    }
                    
                    if (!string.IsNullOrWhiteSpace(filter.EmployeeNumber))
                    {
                        sqlParams.Add("@employeenumber", filter.EmployeeNumber);
                        sb.AppendLine(" AND LOWER(employeenumber) LIKE ('%' || LOWER(@employeenumber) || '%')");
                    }
                    
                    // Asking for attempts with no protocol number overrides any protocol number
                    // text, and NULL and empty string both count as missing.
                    if (filter.WithoutProtocolNumber)
                    {
                        sb.AppendLine($" AND (LastProtocolNumber IS NULL OR LastProtocolNumber = '')");
                    }
                    else if (!string.IsNullOrWhiteSpace(filter.LastProtocolNumber))
                    {
                        sqlParams.Add("@lastprotocolnumber", filter.LastProtocolNumber);
                        sb.AppendLine(" AND LOWER(LastProtocolNumber) LIKE ('%' || LOWER(@lastprotocolnumber) || '%')");
                    }

                    if (filter.WithoutRegistryNumber)
                    {
                        sb.AppendLine($" AND (RegistryNumber IS NULL OR RegistryNumber = '')");
                    }
                    else if (!string.IsNullOrWhiteSpace(filter.RegistryNumber))
                    {
                        sqlParams.Add("@registrynumber", filter.RegistryNumber);
                        sb.AppendLine(" AND LOWER(RegistryNumber) LIKE ('%' || LOWER(@registrynumber) || '%')");
                    }

                    // Uses IsNullOrEmpty rather than IsNullOrWhiteSpace, so a whitespace-only
                    // value is still applied as a substring.
                    if (!string.IsNullOrEmpty(filter.Snils))
                    {
                        sqlParams.Add("@snils", filter.Snils);
                        sb.AppendLine(" AND LOWER(Snils) LIKE ('%' || LOWER(@snils) || '%')");
                    }

                    if (filter.GroupIds != null && filter.GroupIds.Any())
                    {
                        var i = 0;
                        foreach (var id in filter.GroupIds)
                            sqlParams.Add(string.Format("@gId{0}", i++), id);
                      
                        sb.AppendLine(" AND groupId in (" +
                            string.Join(", ", Enumerable.Range(0, filter.GroupIds.Count()).Select(k => string.Format("@gId{0}", k))) + ")");
                    }

                    // The ids filter inside the aggregated study flow subquery. Emptying
                    // subQueriAtIds makes that join inner, so only employees in a chosen flow
                    // remain, and their studyflows column lists only the chosen flow names.
                    if (filter.StudyFlowIds != null && filter.StudyFlowIds.Any())
                    {
                        var i = 0;
                        foreach (var material in filter.StudyFlowIds)
                            sqlParams.Add(string.Format("@sfId{0}", i++), material);

                        subQuerieStudyFlowIds = " AND sf.id in (" +
                            string.Join(", ", Enumerable.Range(0, filter.StudyFlowIds.Count()).Select(k => string.Format("@sfId{0}", k))) + ")";

                        subQueriAtIds = string.Empty;
                    }

                    if (filter.StartDateBegin.HasValue)
                    {
                        sqlParams.Add("@startdatebegin", filter.StartDateBegin);
                        sb.AppendLine(" AND starttime >= @startdatebegin ");
                    }

                    if (filter.StartDateEnd.HasValue)
                    {
                        // Adding a day and using < makes the end date cover that whole day; an end
                        // of day D becomes starttime < D+1 at midnight.
                        sqlParams.Add("@startdateend", filter.StartDateEnd.Value.AddDays(1));
                        sb.AppendLine(" AND starttime < @startdateend ");
                    }

                    if (filter.FinsishDateBegin.HasValue)
                    {
                        sqlParams.Add("@finsishdatebegin", filter.FinsishDateBegin);
                        sb.AppendLine(" AND finishtime >= @finsishdatebegin ");
                    }

                    if (filter.FinsishDateEnd.HasValue)
                    {
                        sqlParams.Add("@finsishdateend", filter.FinsishDateEnd.Value.AddDays(1));
                        sb.AppendLine(" AND finishtime < @finsishdateend ");
                    }

                    // Letters are split on commas without trimming or upper-casing and compared
                    // with the upper-cased first character. "A,B" binds @selectedletter0 and
                    // @selectedletter1 inside ANY(ARRAY[...]).
                    if (!string.IsNullOrWhiteSpace(filter.SelectedLetters))
                    {
                        var letters = filter.SelectedLetters.Split(new[] { "," });
                        for (int i = 0; i < letters.Length; i++)
                        {
                            sqlParams.Add($"@selectedletter{i}", letters[i]);
                        }
                        sb.AppendLine($" AND UPPER(LEFT(EmployeeFullName, 1)) = ANY (ARRAY[" + string.Join(", ", Enumerable.Range(0, letters.Count()).Select(k => string.Format("@selectedletter{0}", k))) + "]) ");
                    }

                    if (filter.Passed != null)
                    {
                        sqlParams.Add("@passed", filter.Passed);
                        sb.AppendLine(" AND ispassed = @passed ");

                    }

                    // Only "approved", "notApproved" and "noData" add a condition; any other text
                    // filters nothing.
                    if (!string.IsNullOrWhiteSpace(filter.ProctoringStatus))
                    {
                        if (filter.ProctoringStatus == "approved")
                        {
                            sb.AppendLine(" AND ProctoringStatus = TRUE ");
                        }
                        if (filter.ProctoringStatus == "notApproved")
                        {
                            sb.AppendLine(" AND ProctoringStatus = FALSE ");
                        }
                        if (filter.ProctoringStatus == "noData")
                        {
                            sb.AppendLine(" AND ProctoringStatus IS NULL ");
                        }
                    }

                    // The filter value is a bit mask tested against each row's computed
                    // proctoringStatusType, so a mask of several flags matches any of them. A mask
                    // without the NoData flag also turns off the type 6 branch through
                    // addWebMParam.
                    if (filter.ProctoringStatusType != ProctoringStatusType.NotSet && filter.ProctoringStatusType != ProctoringStatusType.All)
                    {
                        sqlParams.Add("@proctoringStatusType", (int)filter.ProctoringStatusType);
                        sb.AppendLine(" AND ProctoringStatusType & @proctoringStatusType > 0 ");
                        addWebMParam = filter.ProctoringStatusType.HasFlag(ProctoringStatusType.NoData);
                    }

                    // Applies the same substring test as EmployeeFullName; when both are set, both
                    // must match.
                    if (!string.IsNullOrWhiteSpace(filter.FullName))
                    {
                        sqlParams.Add("@fullname", filter.FullName);
                        sb.AppendLine(" AND LOWER(employeefullname) LIKE ('%' || LOWER(@fullname) || '%')");
                    }

                    // Profile ids restrict both branches. Regular attempts keep only courses that
                    // are active on node @nodeId for the chosen profiles. Type 6 attempts keep
                    // only results of those profiles, and the profile results join becomes inner.
                    if (filter.ProfileIds != null && filter.ProfileIds.Any())
                    {
                        var i = 0;
                        foreach (var profile in filter.ProfileIds)
                            sqlParams.Add(string.Format("@pId{0}", i++), profile);

                        subQuerieProfiles = $@"
AND courseid IN (
    SELECT DISTINCT(m.materialid)
    FROM profile p,
           profilecourse pc,
           ""CalvanexCatalogue"".branches b,
           ""CalvanexCatalogue"".materials m,
           ""CalvanexCatalogue"".activematerialsonnodes aon
     WHERE p.id IN (" + string.Join(", ", Enumerable.Range(0, filter.ProfileIds.Count()).Select(k => string.Format("@pId{0}", k))) + $@")
        AND pc.profileid = p.id 
        AND pc.materialid = b.uniqueid
        AND b.uniqueid = aon.materialuniqueid
        AND aon.nodeid = @nodeId
        AND aon.isturnedon
        AND aon.concretematerialid = m.id
)";

                        subQuerieProfileResults = " AND pr.concreteprofileid IN (" +
                            string.Join(", ", Enumerable.Range(0, filter.ProfileIds.Count()).Select(k => string.Format("@pId{0}", k))) + ")";

                        subQuerieInnerJoin = string.Empty;
                    }

                    if (filter.EmployeeIds != null && filter.EmployeeIds.Any())
                    {
                        var i = 0;
                        foreach (var employeeId in filter.EmployeeIds)
                            sqlParams.Add(string.Format("@eId{0}", i++), employeeId);

                        sb.AppendLine(" AND ConcreteEmployeeId in (" +
                            string.Join(", ", Enumerable.Range(0, filter.EmployeeIds.Count()).Select(k => string.Format("@eId{0}", k))) + ")");
                    }
                }
                else
                {
                    // This mode writes into the caller's filter. A null list is replaced, and an
                    // empty one gets Guid.Empty so the IN list below is never empty.
                    if (filter.Attempts == null)
                    {
                        filter.Attempts = new List<System.Guid>();
                    }

                    if (!filter.Attempts.Any())
                    {
                        filter.Attempts.Add(default(System.Guid));
                    }

                    var i = 0;
                    foreach (var attempt in filter.Attempts)
                        sqlParams.Add(string.Format("@aId{0}", i++), attempt);

                    // sb is always empty in this mode, so the WHERE branch is the one taken.
                    if (sb.Length == 0)
                    {
                        sb.AppendLine(" WHERE id in (" +
                            string.Join(", ", Enumerable.Range(0, filter.Attempts.Count()).Select(k => string.Format("@aId{0}", k))) + ")");
                    }
                    else
                    {
                        sb.AppendLine(" AND id in (" +
                            string.Join(", ", Enumerable.Range(0, filter.Attempts.Count()).Select(k => string.Format("@aId{0}", k))) + ")");
                    }
                }

            // Extended mode adds the responsible person's name and the course UniqueId to both
            // inner SELECTs and exposes them, with GroupId, in resultTable. The left join keeps
            // attempts that have no responsible person.
            if (extended)
            {
                employeeViewUnion = $@",ResponsiblePersonefullname, 
        GroupId,
        UniqueId
";

                employeeView = $@", c2.fullname AS ResponsiblePersonefullname,
                m.UniqueId
";
                subQuerieFilterByResp = @"LEFT JOIN cachedexamresponsibles c2 ON c2.id = a.responsiblepersonid";
            }

            if (addWebMParam)
            {
                // AttemptTypes is read first, so it must be non-null in every mode. The type 6
                // branch is added for an operation, for an explicit attempt list, or when
                // KnowledgeControl is among the requested types.
                if (filter.AttemptTypes.Any(x => x == AttemptType.KnowledgeControl) || !filter.AllEntities ||
                    byOperation)
                {
                    // UNION ALL matches columns by position, so this list must stay in the same
                    // order and count as the t1 SELECT. Here materialfullname is the profile name,
                    // preliminaryexamstatus is always false and proctoringStatusType is fixed to
                    // NotRequired. The same sb, then the strict material test, filter these rows.
                    subQuerieExaminingDelegations =
                        $@"
        UNION ALL
        SELECT *
        FROM (
            SELECT
                a.id,
                a.attempttype,
                a.examareas,
                t.number AS ticketnumber,
                a.isfinished,
                a.ispassed,
                a.starttime,
                a.finishtime,
                a.lastprotocolnumber,
                a.registrynumber,
                a.concreteemployeeid,
                a.examphotofixationurl,
                ((e.surname || ' '::text) || e.name) || CASE when (e.thirdname <> '') THEN ' ' || e.thirdname ELSE '' END AS employeefullname, 
                e.number AS employeenumber,
                e.snils,
                c.name AS employeecompanyname,
                eg.name AS groupname,
                eg.id AS groupId,
                cprof.name AS materialfullname,
                m.uniqueid AS courseid,
                p.name AS employeeplacementname,
                sfe.studyflows, 
                a.proctoringstatus,
                false AS preliminaryexamstatus,
                e.id AS cachedemployeeid,
                a.MistakesCount,
                cev.employeefullname AS DisplayEmployeeFullName,
                dc.name AS DisplayEmployeeCompany,
                a.taskscount,
                a.KnowledgeControlReason,
                e.Surname,
                e.ThirdName,
                e.positions,
                c.INN,
                m.code as CoursesCode,
                m.name as CoursesName,
                m.FileName,
                m.IsCommercial,
                m.Maxerrors,
                cg.Name AS CGroupName,
                e.birthday,
                e.citizenship,
                e.identificationNumber,
                a.ProctoringScore,
                a.ProctoringReportLink,
                e.additionalproperty_0,
                e.additionalproperty_1,
                e.additionalproperty_2,
                e.additionalproperty_3,
                e.additionalproperty_4
                {employeeView},
                e.name,
                {(int)ProctoringStatusType.NotRequired} as proctoringStatusType
            FROM attempts a
            JOIN cachedEmployeeView cev ON a.concreteemployeeid = cev.concreteemployeeid
            JOIN cachedemployees e ON a.employeeid = e.id
            {subQueriePossibleCountCourses} JOIN cachedplacements p ON e.placementid = p.id {subQuerieFilterByPlacementStrict}
            {subQueriAtIds} JOIN (
                SELECT se.employeeid, string_agg(sf.name, ', '::text) AS studyflows
                  FROM studyflow___employee se, studyflows sf
                 WHERE se.studyflowid = sf.id
                 {subQuerieStudyFlowIds}
                 GROUP BY se.employeeid
            ) AS sfe ON a.concreteemployeeid = sfe.employeeid
            {subQuerieInnerJoin} JOIN (profileresultattempts pra
            JOIN profileresults pr ON pr.id = pra.profileresultschemaid
            JOIN cachedprofiles cprof ON cprof.id = pr.profileid) ON pra.examattemptschemaid = a.id {subQuerieProfileResults}
            LEFT JOIN cachedcourses m ON a.courseid = m.id
            LEFT JOIN cachedtickets t ON t.id = a.ticketid
            LEFT JOIN employee ee ON a.concreteemployeeid = ee.id
            LEFT JOIN ""group"" eg ON ee.groupid = eg.id
            LEFT JOIN cachedcompanies c ON e.companyid = c.id
            LEFT JOIN cachedcompanies dc ON cev.companyid = dc.id
            LEFT JOIN cachedgroups cg ON a.GroupId = cg.Id
            {subQuerieFilterByResp}
            WHERE a.isdeleted = FALSE AND a.attempttype = 6
            {subQuerieFilterByCourse}
        ) as t2
        {sb}
        {subQuerieFilterByCourseStrict}";
                }
            }

    // resultTable selects named columns from the union. IsFinished comes out false instead of
    // NULL, and status is empty for unfinished attempts and otherwise the localized passed or not
    // passed text. In t1, proctoringStatusType is derived from the columns: no status but a photo
    // URL gives HaveVideoFile, true gives ApprovedByProctor, false gives DisapprovedByProctor, and
    // anything else gives NoData. Profile and material fragments filter t1 before the type 6 rows
    // are appended.
    var subQuerieSourceData = $@",
resultTable AS (
    SELECT 
        Id,
        MaterialFullName,
        TicketNumber,
        AttemptType,
        LastProtocolNumber,
        RegistryNumber,
        IsPassed,
        COALESCE(IsFinished, false) AS IsFinished,
        GroupName,
        StartTime,
        FinishTime,
        ConcreteEmployeeId,
        EmployeeFullName,
        EmployeeCompanyName,
        ExamAreas,
        StudyFlows,
        ProctoringStatus,
        ExamPhotofixationUrl,
        cachedemployeeid,
        CASE
            WHEN IsFinished = false THEN ''
        ELSE 
            CASE 
                WHEN ispassed = true THEN '{Attempt.Passed}'
                ELSE '{Attempt.NotPassed}'
            END
        END AS status,
        MistakesCount,
        DisplayEmployeeFullName,
        DisplayEmployeeCompany,
        taskscount,
        KnowledgeControlReason,
        Surname,
        ThirdName,
        EmployeeNumber,
        Positions,
        INN,
        CoursesCode,
        CoursesName,
        FileName,
        IsCommercial,
        Maxerrors,
        CGroupName,
        birthday,
        citizenship,
        identificationNumber,
        ProctoringScore,
        ProctoringReportLink,
        additionalproperty_0,
        additionalproperty_1,
        additionalproperty_2,
        additionalproperty_3,
        additionalproperty_4,
        employeeplacementname,
        snils
        {employeeViewUnion},
        name,
        proctoringStatusType
    FROM
    (
        SELECT * FROM (
            SELECT
                {subQuerieUnionAll} a.id,
                a.attempttype,
                a.examareas,
                t.number AS ticketnumber,
                a.isfinished,
                a.ispassed,
                a.starttime,
                a.finishtime,
                a.lastprotocolnumber,
                a.registrynumber,
                a.concreteemployeeid,
                a.examphotofixationurl,
                ((e.surname || ' '::text) || e.name) || CASE when (e.thirdname <> '') THEN ' ' || e.thirdname ELSE '' END AS employeefullname,
                e.number AS employeenumber,
                e.snils,
                c.name AS employeecompanyname,
                eg.name AS groupname,
                eg.id AS groupId,
                (m.code || ' '::text) || m.name AS materialfullname,
                m.uniqueid AS courseid,
                p.name AS employeeplacementname,
                sfe.studyflows, 
                a.proctoringstatus,
                CASE
                    WHEN a.attempttype = 5 THEN true
                    ELSE false
                END AS preliminaryexamstatus,
                e.id AS cachedemployeeid,
                a.MistakesCount,
                cev.employeefullname AS DisplayEmployeeFullName,
                dc.name AS DisplayEmployeeCompany,
                a.taskscount,
                a.KnowledgeControlReason,
                e.Surname,
                e.ThirdName,
                e.positions,
                c.INN,
                m.code as CoursesCode,
                m.name as CoursesName,
                m.FileName,
                m.IsCommercial,
                m.Maxerrors,
                cg.Name AS CGroupName,
                e.birthday,
                e.citizenship,
                e.identificationNumber,
                a.ProctoringScore,
                a.ProctoringReportLink,
                e.additionalproperty_0,
                e.additionalproperty_1,
                e.additionalproperty_2,
                e.additionalproperty_3,
                e.additionalproperty_4
                {employeeView},
                e.name,
                CASE
                    WHEN a.proctoringstatus IS NULL AND a.examphotofixationurl IS NOT NULL THEN {(int)ProctoringStatusType.HaveVideoFile}
                ELSE 
                    CASE 
                        WHEN a.proctoringstatus = TRUE THEN {(int)ProctoringStatusType.ApprovedByProctor}
                        WHEN a.proctoringstatus = FALSE THEN {(int)ProctoringStatusType.DisapprovedByProctor}
                        ELSE {(int)ProctoringStatusType.NoData}
                    END
                END as proctoringStatusType
            FROM attempts a
            JOIN cachedEmployeeView cev ON a.concreteemployeeid = cev.concreteemployeeid 
            JOIN cachedemployees e ON a.employeeid = e.id
            {subQuerieUnionAllTypeResponsiblesFilter}
            {subQueriePossibleCountCourses} JOIN cachedplacements p ON e.placementid = p.id {subQuerieFilterByPlacementStrict}
            {subQueriAtIds} JOIN (
                SELECT se.employeeid, string_agg(sf.name, ', '::text) AS studyflows
                    FROM studyflow___employee se, studyflows sf
                    WHERE se.studyflowid = sf.id
                {subQuerieStudyFlowIds}
                    GROUP BY se.employeeid
            ) AS sfe ON a.concreteemployeeid = sfe.employeeid  
            LEFT JOIN cachedcourses m ON a.courseid = m.id
            LEFT JOIN cachedtickets t ON t.id = a.ticketid
            LEFT JOIN employee ee ON a.concreteemployeeid = ee.id
            LEFT JOIN ""group"" eg ON ee.groupid = eg.id
            LEFT JOIN cachedcompanies c ON e.companyid = c.id
            LEFT JOIN cachedcompanies dc ON cev.companyid = dc.id
            LEFT JOIN cachedgroups cg ON a.GroupId = cg.Id
            {subQuerieFilterByResp}
            WHERE a.isdeleted = FALSE AND a.attempttype != 6
        ) as t1
        {sb}
        {subQuerieProfiles}
        {subQuerieFilterByMaterial}
        {subQuerieExaminingDelegations}
    ) as t3
)";
                // The text has no leading WITH, so the caller adds it and selects from
                // resultTable. DISTINCT ON with startTime descending keeps one row per concrete
                // employee, taken from their latest non-deleted attempt, with the attempt's main
                // company preferred over the employee's. This row feeds DisplayEmployeeFullName
                // and DisplayEmployeeCompany.
                return ($@"
 cachedEmployeeView AS (
    SELECT
        DISTINCT ON (a.concreteemployeeid) concreteemployeeid, 
        ((e.surname || ' '::text) || e.name) || CASE when (e.thirdname <> '') THEN ' ' || e.thirdname ELSE '' END AS employeefullname,
        COALESCE(a.maincompanyid, e.companyid) as companyid,
        e.id as employeeid
      FROM cachedEmployees e, attempts a 
     WHERE a.employeeid = e.id
       AND a.isdeleted = FALSE
     ORDER BY a.concreteemployeeid, a.startTime desc, a.attempttype
){subQuerieSourceData}", sqlParams);
        }

        /// <summary>
        /// Groups rows per employee, with groups ordered by display name unless the chosen column
        /// moves them. For StartTime or FinishTime, groups are ordered end-to-end by that column in
        /// the requested direction. For Employee, groups use the requested direction and the row
        /// column is cleared, so it later falls back to MaterialFullName. Any other column sorts
        /// rows inside name-ordered groups.
        /// </summary>
        protected void ModifyPagingValues(GroupingPagingValues paging)
        {
            paging.GroupByColumn = "EmployeeIdAsString";
            paging.SortGroupsByColumn = "DisplayEmployeeFullName";

            if (paging.SortByColumn == "StartTime" || paging.SortByColumn == "FinishTime")
            {
                paging.SortGroupsByColumn = paging.SortByColumn;
                paging.SortGroupsAsc = paging.SortAsc;
                paging.EndToEndSorting = true;
            }
            else
            {
                if (paging.SortByColumn == "Employee")
                {
                    paging.SortByColumn = string.Empty;
                    paging.SortGroupsAsc = paging.SortAsc;
                    paging.EndToEndSorting = true;
                }
                else
                {
                    paging.SortAsc = paging.SortAsc;
                }
            }

            // Replaces any existing extra sorting with a single Id key.
            paging.AdditionalSorting = new List<SortOptions>()
            {
                new SortOptions()
                {
                    SortByColumn = "Id"
                }
            };

            // Runs last so that the Employee case, which cleared the column, and an unset column
            // both end up on MaterialFullName.
            if (string.IsNullOrEmpty(paging.SortByColumn))
            {
                paging.SortByColumn = DefaultSortColumn;
            }
        }

        /// <summary>
        /// Returns empty for null paging. Only a name shaped like an identifier is kept as the sort
        /// column; anything else becomes MaterialFullName before being put into the text. A missing
        /// SortAsc or SortGroupsAsc is set to true in the paging object itself.
        /// </summary>
        protected string GenerateOrderByPart(GroupingPagingValues paging)
        {
            if (paging == null)
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(paging.SortByColumn) &&
                !Regex.IsMatch(paging.SortByColumn, @"^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                paging.SortByColumn = DefaultSortColumn;
            }

            var orderByPart = string.Empty;

            var sortType = "DESC";
            if (!paging.SortAsc.HasValue)
            {
                paging.SortAsc = true;
            }

            if (paging.SortAsc.GetValueOrDefault() == true)
            {
                sortType = "ASC";
            }

            // End-to-end mode uses MIN (ascending) or MAX (descending) of the group column over
            // each concreteemployeeid, so an employee's rows stay together and groups order by
            // their earliest or latest value. SortByColumn only decides whether StartTime is
            // added. For example, FinishTime descending gives "ORDER BY MAX(FinishTime)
            // OVER(PARTITION BY concreteemployeeid) DESC, FinishTime DESC, StartTime,  id ASC".
            if (paging.EndToEndSorting)
            {
                var endToEndSortType = "DESC";
                var endToEndCommand = "MAX";
                if (!paging.SortGroupsAsc.HasValue)
                {
                    paging.SortGroupsAsc = true;
                }

                if (paging.SortGroupsAsc.GetValueOrDefault() == true)
                {
                    endToEndSortType = "ASC";
                    endToEndCommand = "MIN";
                }

                orderByPart = $"ORDER BY {endToEndCommand}({(paging.SortGroupsByColumn ?? paging.GroupByColumn)}) OVER(PARTITION BY concreteemployeeid) {endToEndSortType}, {(paging.SortGroupsByColumn ?? paging.GroupByColumn)} {endToEndSortType}, " +
                               $"{(paging.SortByColumn != "StartTime" ? "StartTime, " : string.Empty)} id ASC";
            }
            else
            {
                // Groups always sort ascending here, and the direction applies only to the row
                // column. For example, MaterialFullName with SortAsc false gives "ORDER BY
                // DisplayEmployeeFullName, MaterialFullName DESC, StartTime,  id ASC".
                orderByPart = $"ORDER BY {(paging.SortGroupsByColumn ?? paging.GroupByColumn)}, {paging.SortByColumn} {sortType}, {(paging.SortByColumn != "StartTime" ? "StartTime, " : string.Empty)} id ASC";
            }

            return orderByPart;
        }

        /// <summary>
        /// Paging is applied only when both page number and size are set, and pages are numbered
        /// from one. Page 3 of size 20 gives " OFFSET 40 ROWS FETCH NEXT 20 ROWS ONLY"; otherwise
        /// the result is empty and every row is returned.
        /// </summary>
        protected string GenerateRangePart(GroupingPagingValues paging)
        {
            string rangePart = string.Empty;
            if (paging != null)
            {
                if (paging.PageNumber != null &&
                    paging.PageSize != null)
                {
                    string tempRangePart = " OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY";
                    rangePart = string.Format(tempRangePart, (paging.PageNumber - 1) * paging.PageSize, paging.PageSize);
                }
            }

            return rangePart;
        }
    }
}
