/*
 * Reads finished exam attempts with their employee, course, group and ticket details through
 * hand-built SQL over a native connection, and writes protocol numbers back to the Attempts table.
 * A caller fills ExamAttemptSchemaRepositoryParams. TranslateFilter turns it into an
 * ExtendedAttemptFilter and paging values. The inherited BuildWithParts supplies the WITH clause
 * and its parameters, and the order-by and range helpers finish the query. The filter-based Update
 * first saves the matching attempts into report_operation under a fresh operation id and then
 * stamps them all. Passing that id back as OperationId makes GetAll read the saved rows in their
 * stored order instead of filtering again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Filter, sort and range input for GetAll and the filter-based Update; TranslateFilter
    /// converts it into the filter and paging objects used to build the SQL.
    /// </summary>
    public class ExamAttemptSchemaRepositoryParams
    {
        /// <summary>
        /// Null becomes an empty AttemptType array in the translated filter.
        /// </summary>
        public ICollection<AttemptType> AttemptTypes { get; set; }

        /// <summary>
        /// Each entry must be a Guid string, because Guid.Parse throws a FormatException on
        /// anything else; null leaves CourseIds null.
        /// </summary>
        public ICollection<string> CachedCoursesId { get; set; }

        public IList<Guid> Attempts { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// Joined into one string with the separator #*# before filtering; null becomes an empty
        /// string.
        /// </summary>
        public IList<string> Materials { get; set; }

        /// <summary>
        /// Joined with #*# like Materials; with more than one company the filter type becomes Like,
        /// otherwise Default.
        /// </summary>
        public IList<string> Companies { get; set; }

        public IList<int> GroupIds { get; set; }

        public IList<Guid> StudyFlowIds { get; set; }

        public IList<int> ProfileIds { get; set; }

        public bool? Passed { get; set; }

        public DateTime? DateBegin { get; set; }

        public DateTime? DateEnd { get; set; }

        public DateTime? FinishDateBegin { get; set; }

        public DateTime? FinishDateEnd { get; set; }

        /// <summary>
        /// Used only when StrictProtocolNumber is blank; TranslateFilter applies the precedence.
        /// </summary>
        public string LastProtocolNumber { get; set; }

        public string StrictProtocolNumber { get; set; }

        public string RegistryNumber { get; set; }

        /// <summary>
        /// One-based and inclusive together with RangeEnd; both must be set, with RangeBegin above
        /// zero and RangeEnd not below it, or no range is applied.
        /// </summary>
        public int? RangeBegin { get; set; }

        public int? RangeEnd { get; set; }

        public string EmployeeCompany { get; set; }

        public string EmployeeNumber { get; set; }

        public string EmployeePlacements { get; set; }

        public bool AllEntities { get; set; }

        /// <summary>
        /// True maps to the text approved, false to notApproved, and null to an empty string.
        /// </summary>
        public bool? ProctoringStatus { get; set; }

        public int? ProctoringScore { get; set; }

        public string ProctoringReportLink { get; set; }

        /// <summary>
        /// Null keeps the default sort settings of GroupingPagingValues.
        /// </summary>
        public SortOptions SortOption { get; set; }

        /// <summary>
        /// Passed through SnilsTransformer.TransformToUnifiedFormat before it reaches the filter.
        /// </summary>
        public string SnilsValue { get; set; }

        public bool OnlyAttmeptsWithEmploueesWithCompany { get; set; }

        public bool WithoutProtocolNumber { get; set; }

        /// <summary>
        /// Guid.Empty means filtering live data; any other value makes GetAll read the
        /// report_operation rows saved under that id, and it also suppresses the range clause.
        /// </summary>
        public Guid OperationId { get; set; }

        public ProctoringStatusType ProctoringStatusType { get; set; }
    }

    /// <summary>
    /// Keeps its own native connection and node id from the constructor, and runs every query as
    /// raw SQL through that connection.
    /// </summary>
    public class DisconnectedExamAttemptSchemaRepository : DisconnectedExamAttemptBaseRepository, IDisconnectedExamAttemptSchemaRepository
    {
        /// <summary>
        /// Number of UPDATE statements that SaveWithBatch sends per ExecuteUpdate call.
        /// </summary>
        private const int DefaultBatchSize = 10;
        /// <summary>
        /// Declared with new, so code in this class uses this field, set by the constructor, rather
        /// than any inherited member of the same name.
        /// </summary>
        private new INativeDbConnection _nativeDbConnection;
        /// <summary>
        /// Table name substituted for {0} in the Update format string.
        /// </summary>
        private const string _table = "Attempts";
        private Guid _nodeId;

        public DisconnectedExamAttemptSchemaRepository(INativeDbConnection nativeDbConnection, Guid nodeId)
        {
            _nativeDbConnection = nativeDbConnection;
            _nodeId = nodeId;
        }

        /// <summary>
        /// Both branches wrap the same WITH clause and the same select list, so the column order
        /// matches Converter. Without an operation id, rows come straight from resultTable, sorted
        /// and cut to the requested range. With an operation id, only the primary attempts recorded
        /// for that operation come back, ordered by the row number stored when they were saved,
        /// with rows that have no number last.
        /// </summary>
        public ICollection<ExamAttemptSchema> GetAll(ExamAttemptSchemaRepositoryParams @params)
        {
            var (extendedFilter, paging) = TranslateFilter(@params);
            var (sql_with, parameters) = BuildWithParts(extendedFilter, false);
            string sql;

            if (@params.OperationId == Guid.Empty)
            {
                // Runs before GenerateOrderByPart reads the paging values, in the same order that
                // FillReportOperationTable uses.
                ModifyPagingValues(paging);
                sql = $@"WITH {sql_with}
    {GenereateSelectPart()}
    FROM (
        SELECT *
        FROM resultTable
        {GenerateOrderByPart(paging)}
        {GenerateRangePart(@params)}
    ) resultTable";
            }
            else
            {
                sql = $@"WITH {sql_with}
    {GenereateSelectPart()}
    FROM (
        SELECT rt.*
        FROM resultTable rt, report_operation ro
        WHERE operationid = @operationId 
          AND isprimaryattempt = TRUE
          AND rt.id = ro.attemptid
         ORDER BY ro.rownumber ASC NULLS LAST
    ) resultTable";
            }

            return FetchData(sql, parameters);
        }

        private ICollection<ExamAttemptSchema> FetchData(string sql, Dictionary<string, object> queryParams)
        {
            return _nativeDbConnection.GetList(sql, queryParams, Converter)
                .ToList();
        }

        /// <summary>
        /// Writes each entity's LastProtocolNumber by Id, at most DefaultBatchSize statements per
        /// round trip; no other column is touched.
        /// </summary>
        public void Update(params ExamAttemptSchema[] entities)
        {
            SaveWithBatch(entities, @"
UPDATE {0} 
SET LastProtocolNumber = {1} 
WHERE Id = '{2}'
");
        }

        /// <summary>
        /// Reads by ordinal, so every index must match the column order in GenereateSelectPart;
        /// Name comes from the trailing name column at 42. Nullable columns fall back to null, an
        /// empty string, zero or false depending on the field. Id, IsFinished, StartTime,
        /// TasksCount, ConcreteEmployeeId, Surname, name and AttemptType are read without a null
        /// check, so those columns must not be NULL.
        /// </summary>
        private ExamAttemptSchema Converter(IDataReader reader)
        {
            return new ExamAttemptSchema
            {
                Id = reader.GetGuid(0),
                IsDeleted = reader.GetBoolean(1),
                IsFinished = reader.GetBoolean(2),
                StartTime = reader.GetDateTime(3),
                FinishTime = !reader.IsDBNull(4) ? reader.GetDateTime(4) : default(DateTime?),
                MistakesCount = !reader.IsDBNull(5) ? reader.GetInt32(5) : default(int?),
                TasksCount = reader.GetInt32(6),
                ConcreteEmployeeId = reader.GetGuid(7),
                IsPassed = !reader.IsDBNull(8) && reader.GetBoolean(8),
                ExamAreas = !reader.IsDBNull(9) ? reader.GetString(9) : null,
                KnowledgeControlReason = (KnowledgeControlReason)(!reader.IsDBNull(10) ? reader.GetInt32(10) : 0),
                LastProtocolNumber = !reader.IsDBNull(11) ? reader.GetString(11) : null,
                RegistryNumber = !reader.IsDBNull(12) ? reader.GetString(12) : null,
                EmployeeMapped = new CachedEmployeeSchema
                {
                    Name = reader.GetString(42),
                    Surname = reader.GetString(14),
                    ThirdName = !reader.IsDBNull(15) ? reader.GetString(15) : null,
                    Number = !reader.IsDBNull(16) ? reader.GetString(16) : null,
                    Positions = !reader.IsDBNull(17) ? reader.GetString(17) : null,
                    CompanyMapped = new CachedCompanySchema
                    {
                        Name = !reader.IsDBNull(18) ? reader.GetString(18) : null,
                        INN = !reader.IsDBNull(19) ? reader.GetString(19) : null,
                    },
                    PlacementMapped = new CachedPlacementSchema
                    {
                        Name = !reader.IsDBNull(25) ? reader.GetString(25) : null
                    },
                    Snils =  !reader.IsDBNull(28) ? reader.GetString(28) : string.Empty,
                    Birthday = !reader.IsDBNull(29) ? reader.GetDateTime(29) : default(DateTime?),
                    Citizenship = !reader.IsDBNull(30) ? reader.GetString(30) : string.Empty,
                    IdentificationNumber =  !reader.IsDBNull(31) ? reader.GetString(31) : string.Empty,
                    AdditionalProperty_0 = !reader.IsDBNull(36) ? reader.GetString(36) : string.Empty,
                    AdditionalProperty_1 = !reader.IsDBNull(37) ? reader.GetString(37) : string.Empty,
                    AdditionalProperty_2 = !reader.IsDBNull(38) ? reader.GetString(38) : string.Empty,
                    AdditionalProperty_3 = !reader.IsDBNull(39) ? reader.GetString(39) : string.Empty,
                    AdditionalProperty_4 = !reader.IsDBNull(40) ? reader.GetString(40) : string.Empty,
                },
                TestMapped = new CachedCourseSchema
                {
                    Code = !reader.IsDBNull(21) ? reader.GetString(21) : null,
                    Name = !reader.IsDBNull(20) ? reader.GetString(20) : null,
                    FileName = !reader.IsDBNull(22) ? reader.GetString(22) : null,
                    IsCommercial = !reader.IsDBNull(23) && reader.GetBoolean(23),
                    MaxErrors =  !reader.IsDBNull(26) ? reader.GetInt32(26) : 0,
                },
                AttemptTypeMapped = (AttemptType)reader.GetInt32(24),
                GroupMapped = new CachedGroupSchema
                {
                    Name = !reader.IsDBNull(27) ? reader.GetString(27) : null
                },
                ProctoringStatus = !reader.IsDBNull(32) && reader.GetBoolean(32),
                ProctoringScore = !reader.IsDBNull(33) ? reader.GetInt32(33) : default(int?),
                ProctoringReportLink = !reader.IsDBNull(34) ? reader.GetString(34) : string.Empty,
                ExamPhotoFixationUrl = !reader.IsDBNull(35) ? reader.GetString(35) : string.Empty,
                TicketMapped = new CachedTicketSchema
                {
                    Number = !reader.IsDBNull(41) ? reader.GetInt32(41) : 0
                }
            };
        }


        /// <summary>
        /// Saves the attempts matching the filter, plus their secondary attempts, into
        /// report_operation, then sets one protocol number on every attempt recorded under that
        /// operation. The returned id can be passed back as OperationId to GetAll to list the
        /// stamped primary attempts in their saved order.
        /// </summary>
        public Guid Update(ExamAttemptSchemaRepositoryParams parameter, string lastProtocolNumber)
        {
            var operationId = FillReportOperationTable(parameter);
            var sql = @"
UPDATE Attempts SET LastProtocolNumber = @lastProtocolNumber
WHERE Id IN 
(SELECT attemptid FROM report_operation WHERE operationid = @operationId)";
            var queryParams = new Dictionary<string, object>()
            {
                { "@lastProtocolNumber", lastProtocolNumber },
                { "@operationId",  operationId }
            };

            _nativeDbConnection.ExecuteUpdate(sql, queryParams);
            return operationId;
        }

        /// <summary>
        /// Inserts one report_operation row per selected attempt under a new Guid, all in one
        /// statement. Primary attempts are the filtered, sorted and ranged result. Secondary
        /// attempts share a profile result with a primary attempt of type 6 and still have no
        /// protocol number.
        /// </summary>
        private Guid FillReportOperationTable(ExamAttemptSchemaRepositoryParams parameter)
        {
            var operationId = Guid.NewGuid();
            var (extendedFilter, paging) = TranslateFilter(parameter);
            ModifyPagingValues(paging);
            var addSecondaryAttemptsSql = "";
            // With this flag, secondary attempts are also joined to cachedemployees and kept only
            // when the employee has a company id or the attempt type is not 6.
            if (parameter.OnlyAttmeptsWithEmploueesWithCompany)
            {
                addSecondaryAttemptsSql = @"
  SELECT a.*
    FROM attempts a, cachedemployees e
   WHERE a.id IN (
    SELECT pa.examattemptschemaid 
      FROM profileresultattempts pa, profileAttempt pat
     WHERE pa.profileresultschemaid = pat.profileresultschemaid
     )
    AND (a.LastProtocolNumber is null OR a.LastProtocolNumber = '')
    AND a.employeeid = e.id
    AND (e.companyid IS NOT NULL OR a.attempttype != 6)";
            }
            else
            {
                addSecondaryAttemptsSql = @"
  SELECT *
    FROM attempts
   WHERE id IN (
    SELECT pa.examattemptschemaid 
      FROM profileresultattempts pa, profileAttempt pat
     WHERE pa.profileresultschemaid = pat.profileresultschemaid
     )
    AND (LastProtocolNumber is null OR LastProtocolNumber = '')";
            }

            var (sql_with, parameters) = BuildWithParts(extendedFilter, false);
            // rn comes from an empty OVER () over the ordered, ranged subquery and is the value
            // GetAll later sorts by. profileAttempt collects the profile results that contain a
            // type 6 primary attempt, and secondaryAttempts builds on it.
            var sql = $@"WITH {sql_with},
primaryAttempts AS (
SELECT id, AttemptType, row_number() OVER () AS rn
FROM (
    SELECT *
    FROM resultTable
    {GenerateOrderByPart(paging)}
    {GenerateRangePart(parameter)}
    ) as t
),
profileAttempt AS (
	SELECT DISTINCT pa2.profileresultschemaid 
   	 	  FROM profileresultattempts pa2
   	 	 WHERE pa2.examattemptschemaid IN (
   	 	 	SELECT id
   	 	 	  FROM primaryAttempts
   	 	 	 WHERE attempttype = 6
   	 	 	 )
),
secondaryAttempts AS (
{addSecondaryAttemptsSql} 
) ";

            // Primary rows keep their rn. Secondary rows get isprimaryattempt FALSE and a NULL
            // rownumber, which is why GetAll filters on isprimaryattempt. UNION ALL does not
            // remove duplicates between the two lists.
            var additionalSql = @"
INSERT INTO report_operation (attemptid, operationid, isprimaryattempt, rownumber)
SELECT *
FROM 
(
  SELECT id as attemptid, @operationId as operationid, TRUE as isprimaryattempt, rn FROM primaryAttempts
  UNION ALL
  SELECT id as attemptid, @operationId as operationid, FALSE as isprimaryattempt, NULL as rn FROM secondaryAttempts
) as t";
            // Dictionary.Add throws if the WITH parts already put either key into parameters.
            parameters.Add("@operationId", operationId);
            parameters.Add("@nodeId", _nodeId);
            _nativeDbConnection.ExecuteUpdate(sql + additionalSql, parameters);
            return operationId;
        }

        /// <summary>
        /// Fills {0} with the table name, {1} with NULL or with the number in single quotes with
        /// each quote doubled, and {2} with the Id; for example, the number A'7 becomes 'A''7'.
        /// </summary>
        private void SaveWithBatch(ExamAttemptSchema[] entities, string sqlFormat)
        {
            ExecuteBatch(entities, DefaultBatchSize, e => string.Format(sqlFormat, _table, e.LastProtocolNumber == null ? "NULL" : "'" + e.LastProtocolNumber.Replace("'", "''") + "'", e.Id));
        }

        /// <summary>
        /// The column order here sets the ordinals that Converter reads, so adding, removing or
        /// moving a column means changing Converter too; IsDeleted is a constant FALSE.
        /// </summary>
        private string GenereateSelectPart()
        {
            return @"
SELECT
    Id,
    FALSE AS IsDeleted,
    IsFinished,
    StartTime,
    FinishTime,
    MistakesCount,
    TasksCount,
    ConcreteEmployeeId,
    IsPassed,
    ExamAreas,
    KnowledgeControlReason,
    LastProtocolNumber,
    RegistryNumber,
    EmployeeFullName,
    Surname,
    ThirdName,
    EmployeeNumber,
    Positions,
    EmployeeCompanyName,
    Inn,
    CoursesName,
    CoursesCode,
    FileName,
    IsCommercial,
    AttemptType,
    employeeplacementname ,
    MaxErrors,
    CGroupName,
    snils,
    birthday,
    citizenship,
    identificationNumber,
    ProctoringStatus,
    ProctoringScore,
    ProctoringReportLink,
    ExamPhotoFixationUrl,
    additionalproperty_0,
    additionalproperty_1,
    additionalproperty_2,
    additionalproperty_3,
    additionalproperty_4,
    ticketnumber,
    name";
        }

        /// <summary>
        /// Buffers one statement per entity, sends them joined by semicolons each time batchSize is
        /// reached, then flushes the rest. With 23 entities and a size of 10 that makes three
        /// calls, with 10, 10 and 3 statements; an empty array sends nothing.
        /// </summary>
        private void ExecuteBatch(ExamAttemptSchema[] entities, int batchSize, Func<ExamAttemptSchema, string> getSql)
        {
            var bufer = new System.Collections.ObjectModel.Collection<string>();
            foreach (var entity in entities)
            {
                bufer.Add(string.Join(";", getSql(entity)));
                if (bufer.Count == batchSize)
                {
                    _nativeDbConnection.ExecuteUpdate(string.Join(";", bufer));
                    bufer.Clear();
                }
            }

            if (bufer.Count > 0)
            {
                _nativeDbConnection.ExecuteUpdate(string.Join(";", bufer));
            }
        }

        /// <summary>
        /// Builds the filter for the WITH clause with IsFinished and FilterMaterialByStrictName
        /// fixed to true, and copies the sort settings into the paging values.
        /// </summary>
        private (ExtendedAttemptFilter extendedFilter, GroupingPagingValues paging) TranslateFilter(ExamAttemptSchemaRepositoryParams @params)
        {
            var protocolString = string.Empty;
            // True when the strict number is blank. A non-blank StrictProtocolNumber wins;
            // otherwise a non-blank LastProtocolNumber is used; otherwise the text stays empty.
            // For example, strict 12 with last 5 gives 12, and a blank strict value with last 5
            // gives 5.
            var hasStrictNumber = string.IsNullOrWhiteSpace(@params.StrictProtocolNumber);
            if (!string.IsNullOrWhiteSpace(@params.LastProtocolNumber) && hasStrictNumber)
            {
                protocolString = @params.LastProtocolNumber;
            }

            if (!hasStrictNumber)
            {
                protocolString = @params.StrictProtocolNumber;
            }

            var extendedFilter = new ExtendedAttemptFilter
            {
                AttemptTypes = @params.AttemptTypes?.Select(x => x).ToArray() ?? new AttemptType[] { },
                IsFinished = true,
                StartDateBegin = @params.DateBegin,
                StartDateEnd = @params.DateEnd,
                FinsishDateBegin = @params.FinishDateBegin,
                FinsishDateEnd = @params.FinishDateEnd,
                EmployeeCompany = @params.Companies != null ? string.Join("#*#", @params.Companies) : string.Empty,
                EmployeePlacement = @params.EmployeePlacements,
                EmployeeFullName = @params.FullName,
                EmployeeNumber = @params.EmployeeNumber,
                MaterialFullName = @params.Materials != null ? string.Join("#*#", @params.Materials) : string.Empty,
                Passed = @params.Passed,
                LastProtocolNumber = protocolString,
                GroupIds = @params.GroupIds,
                StudyFlowIds = @params.StudyFlowIds,
                ProfileIds = @params.ProfileIds,
                ProctoringStatus = @params.ProctoringStatus.HasValue
                                        ? @params.ProctoringStatus.Value
                                            ? "approved"
                                            : "notApproved"
                                        : string.Empty,
                CompanyFilterType = @params.Companies != null && @params.Companies.Count() > 1
                                        ? CompanyFilterType.Like
                                        : CompanyFilterType.Default,
                RegistryNumber = @params.RegistryNumber,
                Snils = SnilsTransformer.TransformToUnifiedFormat(@params.SnilsValue),
                AllEntities = @params.AllEntities,
                Attempts = @params.Attempts,
                CourseIds = @params.CachedCoursesId != null ? @params.CachedCoursesId.Select(x => new Guid?(Guid.Parse(x))).ToList() : null,
                FilterMaterialByStrictName = true,
                WithoutProtocolNumber = @params.WithoutProtocolNumber,
                OperationId = @params.OperationId,
                ProctoringStatusType = @params.ProctoringStatusType
            };
            var paging = new GroupingPagingValues();
            if (@params.SortOption != null)
            {
                paging.SortAsc = @params.SortOption.SortAsc;
                paging.SortByColumn = @params.SortOption.SortByColumn;
            }

            return (extendedFilter, paging);
        }

        /// <summary>
        /// Turns the one-based inclusive range into an OFFSET/FETCH clause. Nothing is produced for
        /// a saved operation, when either bound is missing, when RangeBegin is zero or below, or
        /// when RangeEnd is below RangeBegin, so all rows come back.
        /// </summary>
        private string GenerateRangePart(ExamAttemptSchemaRepositoryParams @params)
        {
            if (@params.OperationId != Guid.Empty)
            {
                return string.Empty;
            }

            if (@params.RangeBegin.HasValue && @params.RangeEnd.HasValue && @params.RangeBegin > 0 && @params.RangeEnd >= @params.RangeBegin)
            {
                var offset = @params.RangeBegin;
                // For RangeBegin 11 and RangeEnd 20, count is 10 and offset becomes 10, giving
                // OFFSET 10 ROWS FETCH NEXT 10 ROWS ONLY.
                var count = @params.RangeEnd - @params.RangeBegin + 1;
                if (offset > 0)
                {
                    offset -= 1;
                }

                return string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY", offset, count);
            }

            return string.Empty;
        }
    }
}
