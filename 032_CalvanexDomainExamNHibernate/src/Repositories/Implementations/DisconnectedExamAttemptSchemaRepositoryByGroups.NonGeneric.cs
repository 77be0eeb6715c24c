/*
 * Loads exam attempts that belong to a group, with their employee, company, placement, course and
 * group details, through one hand-built SQL query sent over a native connection. GetAll builds the
 * query text from its parameters. Each result row comes back as a single string of fields joined
 * with '#*#', and the mapping lambda cuts that string into positions and fills a graph of schema
 * objects. The column order in the SELECT and the indexes in the mapper must stay in step, because
 * moving or adding a column shifts every later index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Reads attempts through the connection field and the two split helpers that it inherits from
    /// the base class.
    /// </summary>
    public class DisconnectedExamAttemptSchemaRepositoryByGroups : BaseDisconnectedEntityRepository<ExamAttemptSchema>
    {
        public DisconnectedExamAttemptSchemaRepositoryByGroups(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Attempts") { }

        public ICollection<ExamAttemptSchema> GetAll(ExamAttemptSchemaByGroupsRepositoryParams @params)
        {
            // Every nullable column is wrapped in COALESCE with the text 'empty', because
            // concatenating a NULL with || turns the whole row into NULL. The mapper then reads
            // 'empty' as a missing value. The IS NOT NULL check on CachedGroups.Id keeps only
            // attempts that have a matching group, even though that join is outer. GroupIds
            // matches attempts whose ConcreteEmployeeId is an active Employee in one of those
            // groups. EndDate is pushed to the last tick of its day before formatting, so a
            // midnight EndDate becomes 23:59:59 on that day and attempts finished during it still
            // match. The seconds-only format drops the fraction.
            var query = $@"
SELECT(
    {_table}.Id || '#*#' ||
    IsDeleted || '#*#' ||
    IsFinished || '#*#' ||
    StartTime || '#*#' ||
    COALESCE(FinishTime::text, 'empty') || '#*#' ||
    COALESCE(MistakesCount::text, 'empty') || '#*#' ||
    TasksCount || '#*#' ||
    ConcreteEmployeeId || '#*#' ||
    COALESCE(IsPassed::text, 'empty') || '#*#' ||
    COALESCE(ExamAreas::text, 'empty') || '#*#' ||
    COALESCE(KnowledgeControlReason::text, 'empty') || '#*#' ||
    COALESCE(LastProtocolNumber::text, 'empty') || '#*#' ||
    COALESCE(RegistryNumber::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.Name::text, 'empty') || '#*#' ||
    COALESCE(Surname::text, 'empty') || '#*#' ||
    COALESCE(ThirdName::text, 'empty') || '#*#' ||
    COALESCE(Number::text, 'empty') || '#*#' ||
    COALESCE(Positions::text, 'empty') || '#*#' ||
    COALESCE(CachedCompanies.Name::text, 'empty') || '#*#' ||
    COALESCE(CachedCompanies.Inn::text, 'empty') || '#*#' ||
    COALESCE(CachedCourses.Name::text, 'empty') || '#*#' ||
    COALESCE(CachedCourses.Code::text, 'empty') || '#*#' ||
    COALESCE(CachedCourses.FileName::text, 'empty') || '#*#' ||
    COALESCE(CachedCourses.IsCommercial::text, 'empty') || '#*#' ||
    AttemptType || '#*#' ||
    COALESCE(CachedPlacements.Name::text, 'empty')  || '#*#' ||
    COALESCE(CachedCourses.MaxErrors::text, 'empty') || '#*#' ||
    COALESCE(CachedGroups.Name::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.snils::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.birthday::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.additionalproperty_0::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.additionalproperty_1::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.additionalproperty_2::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.additionalproperty_3::text, 'empty') || '#*#' ||
    COALESCE(CachedEmployees.additionalproperty_4::text, 'empty')
) AS Value
FROM {_table}
JOIN CachedEmployees ON {_table}.EmployeeID = CachedEmployees.Id
LEFT OUTER JOIN CachedCompanies ON CachedEmployees.CompanyId = CachedCompanies.Id
LEFT OUTER JOIN CachedPlacements ON CachedEmployees.PlacementId = CachedPlacements.Id
LEFT OUTER JOIN CachedCourses ON {_table}.CourseId = CachedCourses.Id
LEFT OUTER JOIN CachedGroups ON {_table}.GroupId = CachedGroups.Id
WHERE
    {_table}.IsDeleted = false
    AND CachedGroups.Id IS NOT NULL
    AND {_table}.AttemptType IN ('1', '5')
    {(@params.OnlyFinished ? "AND " + _table + ".IsFinished = true" : string.Empty)}
    {(@params.GroupIds?.Any() == true ? "AND " + _table + ".ConcreteEmployeeId IN (\r\n            SELECT Id FROM Employee WHERE IsActive = true AND GroupId IN (" + string.Join(", ", @params.GroupIds) + "))" : string.Empty)}
    {(@params.StartDate != new DateTime() ? "AND " + _table + ".StartTime >= to_timestamp('" + $"{@params.StartDate:yyyy-MM-dd HH:mm:ss}" + "', 'YYYY-MM-DD HH24:MI:SS')" : string.Empty)}
    {(@params.EndDate != new DateTime() ? $"AND {_table}.FinishTime <= to_timestamp('" + $"{@params.EndDate.AddDays(1).AddTicks(-1):yyyy-MM-dd HH:mm:ss}" + "', 'YYYY-MM-DD HH24:MI:SS')" : string.Empty)}
;";

            // ToList runs the query and parses every row right away, so any parse error is thrown
            // here rather than later, when the caller enumerates.
            return _nativeDbConnection.GetList(query).Select(e =>
            {
                // The indexes below follow the SELECT order rather than the order of the
                // properties. 24 is AttemptType, 25 is the placement name, 26 is the course
                // MaxErrors and 27 is the group name. From 28 on come the employee's SNILS,
                // birthday and five additional properties.
                var splitted = SplitEntityOnProperties(e);
                // Flags are compared with 'true', so both 'false' and 'empty' map to false, and a
                // NULL IsPassed or IsCommercial becomes false. A missing KnowledgeControlReason
                // becomes enum value 0, and a missing MaxErrors becomes 0. Name and Surname are
                // copied as they are, so a NULL in either arrives as the word 'empty'.
                return new ExamAttemptSchema
                {
                    Id = Guid.Parse(splitted[0]),
                    IsDeleted = splitted[1] == "true",
                    IsFinished = splitted[2] == "true",
                    StartTime = DateTime.Parse(splitted[3]),
                    FinishTime = splitted[4] != "empty" ? DateTime.Parse(splitted[4]) as DateTime? : null,
                    MistakesCount = splitted[5] != "empty" ? int.Parse(splitted[5]) : default(int?),
                    TasksCount = int.Parse(splitted[6]),
                    ConcreteEmployeeId = Guid.Parse(splitted[7]),
                    IsPassed = splitted[8] == "true",
                    ExamAreas = splitted[9] != "empty" ? splitted[9] : null,
                    KnowledgeControlReason = (KnowledgeControlReason)(splitted[10] != "empty" ? int.Parse(splitted[10]) : 0),
                    LastProtocolNumber = splitted[11] != "empty" ? splitted[11] : null,
                    RegistryNumber = splitted[12] != "empty" ? splitted[12] : null,
                    EmployeeMapped = new CachedEmployeeSchema
                    {
                        Name = splitted[13],
                        Surname = splitted[14],
                        ThirdName = splitted[15] != "empty" ? splitted[15] : null,
                        Number = splitted[16] != "empty" ? splitted[16] : null,
                        Positions = splitted[17] != "empty" ? splitted[17] : null,
                        CompanyMapped = new CachedCompanySchema
                        {
                            Name = splitted[18] != "empty" ? splitted[18] : null,
                            INN = splitted[19] != "empty" ? splitted[19] : null,
                        },
                        PlacementMapped = new CachedPlacementSchema
                        {
                            Name = splitted[25] != "empty" ? splitted[25] : null,
                        },
                        Snils = GetStringOrEmpty(splitted, 28),
                        Birthday = splitted[29] != "empty" ? DateTime.Parse(splitted[29]) as DateTime? : null,
                        AdditionalProperty_0 = GetStringOrEmpty(splitted, 30),
                        AdditionalProperty_1 = GetStringOrEmpty(splitted, 31),
                        AdditionalProperty_2 = GetStringOrEmpty(splitted, 32),
                        AdditionalProperty_3 = GetStringOrEmpty(splitted, 33),
                        AdditionalProperty_4 = GetStringOrEmpty(splitted, 34),
                    },
                    TestMapped = new Domain.Exam.Entities.CachedCourseSchema
                    {
                        Code = splitted[21] != "empty" ? splitted[21] : null,
                        Name = splitted[20] != "empty" ? splitted[20] : null,
                        FileName = splitted[22] != "empty" ? splitted[22] : null,
                        IsCommercial = splitted[23] == "true",
                        MaxErrors = splitted[26] != "empty" ? int.Parse(splitted[26]) : 0
                    },
                    AttemptTypeMapped = (AttemptType) int.Parse(splitted[24]),
                    GroupMapped = new CachedGroupSchema
                    {
                        Name = splitted[27] != "empty" ? splitted[27] : null,
                    }
                };
            }).ToList();
        }
    }
}
