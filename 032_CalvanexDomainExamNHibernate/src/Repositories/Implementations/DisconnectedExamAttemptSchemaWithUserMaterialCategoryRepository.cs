/*
 * Loads finished exam attempts as ExtendedExamAttemptSchema objects, each joined with its
 * employee, company, placement, course, ticket, group and the user material category of the
 * course's catalogue branch. GetAll clears the parameter dictionary and then builds the SELECT
 * text. GenerateWherePart supplies the WHERE clause and fills that dictionary with the matching
 * placeholder values. Both are handed to the native connection together with a reader callback
 * that reads every column by its position in the select list, so the select list and the reader
 * indexes must change together. The dictionary belongs to the instance, so one GetAll call must
 * end before another starts on the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedExamAttemptSchemaWithUserMaterialCategoryRepository : BaseDisconnectedEntityRepository<ExamAttemptSchema>
    {
        /// <summary>
        /// Named values for the current GetAll call; GenerateWherePart fills it while writing the
        /// WHERE text, so its keys match that call's placeholders.
        /// </summary>
        private Dictionary<string, object> _queryParams;

        /// <summary>
        /// Table names spliced into the FROM clause; the two catalogue tables are qualified with a
        /// quoted schema name, the cached tables are not.
        /// </summary>
        private const string cachedEmployeesTable = "CachedEmployees";
        private const string cachedCompaniesTable = "CachedCompanies";
        private const string cachedCoursesTable = "CachedCourses";
        private const string cachedPlacementsTable = "CachedPlacements";
        private const string cachedGroupsTable = "CachedGroups";
        private const string branchesTable = "\"CalvanexCatalogue\".branches";
        private const string userMaterialCategoriesTable = "\"CalvanexCatalogue\".usermaterialcategories";
        private const string cachedTicketsTable = "CachedTickets";

        public DisconnectedExamAttemptSchemaWithUserMaterialCategoryRepository(INativeDbConnection nativeDbConnection) 
            : base(nativeDbConnection, "Attempts")
        {
            _queryParams = new Dictionary<string, object>();
        }

        public ICollection<ExtendedExamAttemptSchema> GetAll(ExamAttemptSchemaWithUserMaterialCategoryRepositoryParams @params)
        {
            // Clearing first drops the previous call's values; otherwise Dictionary.Add would
            // throw on a repeated key such as @startDateFilter.
            _queryParams.Clear();

            // The interpolated GenerateWherePart call runs while this string is built, so
            // _queryParams is already filled when GetList receives it. Only the employee join is
            // inner, so an attempt without a cached employee row is dropped; all other joins are
            // left joins.
            string query = $@"
SELECT
    a.Id,
    a.IsDeleted,
    a.IsFinished,
    a.StartTime,
    a.FinishTime,
    a.MistakesCount,
    a.TasksCount,
    a.ConcreteEmployeeId,
    a.IsPassed,
    a.ExamAreas,
    a.KnowledgeControlReason,
    a.LastProtocolNumber,
    a.RegistryNumber,
    ce.Name,
    ce.Surname,
    ce.ThirdName,
    ce.Number,
    ce.Positions,
    ccompany.Name,
    ccompany.Inn,
    ccourses.Name,
    ccourses.Code,
    ccourses.FileName,
    ccourses.IsCommercial,
    a.AttemptType,
    cp.Name,
    ccourses.MaxErrors,
    cg.Name,
    ce.Snils,
    ce.Birthday,
    ce.Citizenship,
    ce.IdentificationNumber,
    a.ProctoringStatus,
    a.ProctoringScore,
    a.ProctoringReportLink,
    a.ExamPhotoFixationUrl,
    ce.AdditionalProperty_0,
    ce.AdditionalProperty_1,
    ce.AdditionalProperty_2,
    ce.AdditionalProperty_3,
    ce.AdditionalProperty_4,
    umc.Name,
    ce.Id,
    cg.Id,
    ccompany.Id,
    cp.Id,
    ccourses.Id,
    a.RegistrationType,
    a.LoginType,
    a.AllowNavigateQuestions,
    a.ShuffleAnswers,
    a.TimeMode,
    a.TimeLimit,
    a.EnableProctoring,
    a.ProctoringSystemUrl,
    a.ProctoringResultApiUrl,
    a.ExamPhotoFixation,
    ct.Id,
    ct.Number,
    ct.QuestionsCount,
    ct.UniqueId
FROM {_table} a
    JOIN {cachedEmployeesTable} ce ON a.EmployeeID = ce.Id
    LEFT OUTER JOIN {cachedCompaniesTable} ccompany ON ce.CompanyId = ccompany.Id
    LEFT OUTER JOIN {cachedPlacementsTable} cp ON ce.PlacementId = cp.Id
    LEFT OUTER JOIN {cachedCoursesTable} ccourses ON a.CourseId = ccourses.Id
    LEFT OUTER JOIN {cachedTicketsTable} ct ON a.TicketId = ct.id
    LEFT OUTER JOIN {cachedGroupsTable} cg ON a.GroupId = cg.Id
    LEFT OUTER JOIN {branchesTable} b ON ccourses.UniqueId = b.UniqueId
    LEFT OUTER JOIN {userMaterialCategoriesTable} umc ON b.UserMaterialBranchCategoryid = umc.Id
{GenerateWherePart(@params)}
";


            // Ordinal map: 0 to 12 attempt, 13 to 17, 28 to 31, 36 to 40 and 42 employee, 18, 19
            // and 44 company, 20 to 23, 26 and 46 course, 24 attempt type, 25 and 45 placement, 27
            // and 43 group, 32 to 35 proctoring, 41 category, 47 to 56 settings, 57 to 60 ticket.
            return _nativeDbConnection.GetList<ExtendedExamAttemptSchema>(query, _queryParams,
            (reader) =>
            {
                var schema = new ExtendedExamAttemptSchema
                {
                    Id = reader.GetGuid(0),
                    IsDeleted = reader.GetBoolean(1),
                    IsFinished = reader.GetBoolean(2),
                    StartTime = reader.GetDateTime(3),
                    FinishTime = reader.IsDBNull(4) ? (DateTime?)null : reader.GetDateTime(4),
                    MistakesCount = reader.IsDBNull(5) ? (int?)null : reader.GetInt32(5),
                    TasksCount = reader.GetInt32(6),
                    ConcreteEmployeeId = reader.GetGuid(7),
                    IsPassed = reader.GetBoolean(8),
                    ExamAreas = GetStringOrEmpty(reader, 9),
                    KnowledgeControlReason = (KnowledgeControlReason)(!reader.IsDBNull(10) ? reader.GetInt32(10) : 0),
                    LastProtocolNumber = GetStringOrEmpty(reader, 11),
                    RegistryNumber = GetStringOrEmpty(reader, 12),
                    Employee = new CachedEmployeeSchema
                    {
                        Id = reader.GetInt32(42),
                        Name = GetStringOrEmpty(reader, 13),
                        Surname = GetStringOrEmpty(reader, 14),
                        ThirdName = GetStringOrEmpty(reader, 15),
                        Number = GetStringOrEmpty(reader, 16),
                        Positions = GetStringOrEmpty(reader, 17),
                        Snils = GetStringOrEmpty(reader, 28),
                        Birthday = reader.IsDBNull(29) ? (DateTime?)null : reader.GetDateTime(29),
                        Citizenship = GetStringOrEmpty(reader, 30),
                        IdentificationNumber = GetStringOrEmpty(reader, 31),
                        AdditionalProperty_0 = GetStringOrEmpty(reader, 36),
                        AdditionalProperty_1 = GetStringOrEmpty(reader, 37),
                        AdditionalProperty_2 = GetStringOrEmpty(reader, 38),
                        AdditionalProperty_3 = GetStringOrEmpty(reader, 39),
                        AdditionalProperty_4 = GetStringOrEmpty(reader, 40)
                    },
                    Test = new CachedCourseSchema
                    {
                        Id = reader.GetInt32(46),
                        Code = GetStringOrEmpty(reader, 21),
                        Name = GetStringOrEmpty(reader, 20),
                        FileName = GetStringOrEmpty(reader, 22),
                        IsCommercial = reader.GetBoolean(23),
                        MaxErrors = reader.IsDBNull(26) ? 0 : reader.GetInt32(26),
                    },
                    AttemptType = (AttemptType)reader.GetInt32(24),
                    Group = new CachedGroupSchema()
                    {
                        Id = reader.IsDBNull(43) ? 0 : reader.GetInt32(43),
                        Name = GetStringOrEmpty(reader, 27),
                    },
                    ProctoringReportLink = GetStringOrEmpty(reader, 34),
                    ProctoringStatus = reader.IsDBNull(32) ? (bool?)null : reader.GetBoolean(32),
                    ProctoringScore = reader.IsDBNull(33) ? (int?)null : reader.GetInt32(33),
                    ExamPhotoFixationUrl = GetStringOrEmpty(reader, 35),
                    UserMaterialCategory = GetStringOrEmpty(reader, 41),
                    Settings = new AttemptSettings
                    {
                        RegistrationType = (RegistrationType)reader.GetInt32(47),
                        LoginType = (LoginType)reader.GetInt32(48),
                        AllowNavigateQuestions = reader.GetBoolean(49),
                        ShuffleAnswers = reader.GetBoolean(50),
                        TimeMode = (ExamTimeLimit)reader.GetInt32(51),
                        TimeLimit = reader.IsDBNull(52) ? (int?)null : reader.GetInt32(52),
                        EnableProctoring = reader.IsDBNull(53) ? (bool?)null : reader.GetBoolean(53),
                        ProctoringSystemUrl = GetStringOrEmpty(reader, 54),
                        ProctoringResultApiUrl = GetStringOrEmpty(reader, 55),
                        ExamPhotoFixation = reader.GetBoolean(56),
                    },
                    Ticket = new CachedTicketSchema
                    {
                        Id = reader.IsDBNull(57) ? 0 : reader.GetInt32(57),
                        Number = reader.IsDBNull(58) ? 0 : reader.GetInt32(58),
                        QuestionsCount = reader.IsDBNull(59) ? 0 : reader.GetInt32(59),
                        UniqueId = reader.IsDBNull(60) ? Guid.Empty : reader.GetGuid(60),
                    }
                };

                // Company and placement are attached only when their id column is not null, that
                // is when the left join found a row; otherwise CompanyMapped or PlacementMapped is
                // not assigned here.
                if (!reader.IsDBNull(44))
                {
                    schema.Employee.CompanyMapped = new CachedCompanySchema
                    {
                        Id = reader.GetInt32(44),
                        Name = GetStringOrEmpty(reader, 18),
                        INN = GetStringOrEmpty(reader, 19)
                    };
                }

                if (!reader.IsDBNull(45))
                {
                    schema.Employee.PlacementMapped = new CachedPlacementSchema
                    {
                        Id = reader.GetInt32(45),
                        Name = GetStringOrEmpty(reader, 25)
                    };
                }

                return schema;
            }).ToList();
        }
        

        /// <summary>
        /// Appends four fixed conditions, then optional date and course filters; each optional
        /// filter adds its value to _queryParams under the name its SQL line uses.
        /// </summary>
        private string GenerateWherePart(ExamAttemptSchemaWithUserMaterialCategoryRepositoryParams filter)
        {
            StringBuilder sb = new StringBuilder();

            // Fixed filters keep only non-deleted, finished attempts with attempt type 1 and
            // registration type 2 or 3.
            sb.AppendLine($"WHERE a.IsDeleted = false ");
            sb.AppendLine($"AND a.IsFinished = true ");
            sb.AppendLine("AND a.AttemptType IN ('1') ");
            sb.AppendLine("AND a.RegistrationType IN ('2', '3')");

            // A StartDate left at default(DateTime) means no lower bound; otherwise the value is
            // sent as text and parsed back by to_timestamp in the same format.
            if (filter.StartDate != default(DateTime))
            {
                _queryParams.Add("@startDateFilter", filter.StartDate.ToString("yyyy-MM-dd HH:mm:ss"));
                sb.AppendLine($"AND a.StartTime >= to_timestamp(@startDateFilter, 'YYYY-MM-DD HH24:MI:SS')");
            }

            if (filter.EndDate != default(DateTime))
            {
                // One tick before the next midnight covers the whole end day: an EndDate at
                // midnight becomes 23:59:59 of that day once formatted to seconds. This bound is
                // applied to FinishTime, not StartTime.
                _queryParams.Add("@endDateFilter", filter.EndDate.AddDays(1).AddTicks(-1).ToString("yyyy-MM-dd HH:mm:ss"));
                sb.AppendLine($"AND a.FinishTime <= to_timestamp(@endDateFilter, 'YYYY-MM-DD HH24:MI:SS')");
            }

            // Course ids become @bId0, @bId1 and so on, and the IN list uses the same index range,
            // so three ids give IN (@bId0,@bId1,@bId2); an empty CourseIds adds no condition.
            if (filter.CourseIds.Any())
            {
                int number = 0;
                foreach (var coursesId in filter.CourseIds)
                {
                    _queryParams.Add($"@bId{number++}", coursesId);
                }

                sb.AppendLine($"AND ccourses.Id IN ({String.Join(",", Enumerable.Range(0, filter.CourseIds.Count).Select(index => $"@bId{index}"))})");
            }

            return sb.ToString();
        }
    }
}
