/*
 * Reads group exam attempts joined with cached employee, company, placement, course and group
 * data, and maps each row into an attempt type chosen by the caller.
 * ExamAttemptSchemaByGroupsRepositoryParams supplies the optional filters, and GetAll turns them
 * into a single SQL query over Attempts. A reader callback then fills the attempt and its nested
 * schema objects column by column. FlattenedExamAttemptSchema is one IExamAttempt that can serve
 * as that type: its read-only interface members return its settable *Mapped properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Each filter is optional: a default StartDate or EndDate, a null or empty GroupIds, or a
    /// false OnlyFinished each leaves its condition out of the query.
    /// </summary>
    public class ExamAttemptSchemaByGroupsRepositoryParams
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public ICollection<int> GroupIds { get; set; }
        public bool OnlyFinished { get; set; }
    }

    /// <summary>
    /// A property bag with no logic, shaped so the reader callback in GetAll can fill it directly.
    /// </summary>
    public class FlattenedExamAttemptSchema : IExamAttempt
    {
        public Guid Id { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsFinished { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public int? MistakesCount { get; set; }
        public int TasksCount { get; set; }
        public Guid ConcreteEmployeeId { get; set; }
        public bool IsPassed { get; set; }
        public string ExamAreas { get; set; }
        public KnowledgeControlReason KnowledgeControlReason { get; set; }
        public string LastProtocolNumber { get; set; }
        public string RegistryNumber { get; set; }
        /// <summary>
        /// Employee, Test and Group only return EmployeeMapped, TestMapped and GroupMapped, which
        /// are the properties the reader callback actually sets.
        /// </summary>
        public CachedEmployee Employee => EmployeeMapped;
        public CachedEmployeeSchema EmployeeMapped { get; set; }
        public CachedCourse Test => TestMapped;
        public CachedCourseSchema TestMapped { get; set; }
        public AttemptType AttemptTypeMapped { get; set; }
        public CachedGroup Group => GroupMapped;
        public CachedGroupSchema GroupMapped { get; set; }
        public string Profiles { get; set; }
    }

    /// <summary>
    /// The new() constraint lets the reader callback create one T per row; members the callback
    /// does not set, such as Profiles on FlattenedExamAttemptSchema, keep their defaults.
    /// </summary>
    public class DisconnectedExamAttemptSchemaRepositoryByGroups<T> : BaseDisconnectedEntityRepository<T> where T : class, IExamAttempt, new()
    {
        public DisconnectedExamAttemptSchemaRepositoryByGroups(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Attempts")
        {
        }

        public ICollection<T> GetAll(ExamAttemptSchemaByGroupsRepositoryParams @params)
        {
            // The base filters keep only non-deleted attempts whose group row exists, which turns
            // the group LEFT JOIN into a required match, and whose AttemptType is '1' or '5'. With
            // GroupIds set, attempts are kept only for ConcreteEmployeeIds found among active
            // Employee rows in those groups, with the ids joined as plain integers.
            string query = $@"
SELECT
    Attempts.Id,
    IsDeleted,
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
    CachedEmployees.Name,
    Surname,
    ThirdName,
    Number,
    Positions,
    CachedCompanies.Name,
    CachedCompanies.Inn,
    CachedCourses.Name,
    CachedCourses.Code,
    CachedCourses.Uniqueid,
    CachedCourses.FileName,
    CachedCourses.IsCommercial,
    AttemptType,
    CachedPlacements.Name,
    CachedCourses.MaxErrors,
    CachedGroups.Name,
    CachedEmployees.snils,
    CachedEmployees.birthday,
    CachedEmployees.citizenship,
    CachedEmployees.identificationnumber,
    CachedEmployees.additionalproperty_0,
    CachedEmployees.additionalproperty_1,
    CachedEmployees.additionalproperty_2,
    CachedEmployees.additionalproperty_3,
    CachedEmployees.additionalproperty_4
FROM Attempts
JOIN CachedEmployees ON Attempts.EmployeeID = CachedEmployees.Id
LEFT OUTER JOIN CachedCompanies ON CachedEmployees.CompanyId = CachedCompanies.Id
LEFT OUTER JOIN CachedPlacements ON CachedEmployees.PlacementId = CachedPlacements.Id
LEFT OUTER JOIN CachedCourses ON Attempts.CourseId = CachedCourses.Id
LEFT OUTER JOIN CachedGroups ON Attempts.GroupId = CachedGroups.Id
WHERE
    Attempts.IsDeleted = false
    AND CachedGroups.Id IS NOT NULL
    AND Attempts.AttemptType IN ('1', '5')
    {(@params.OnlyFinished ? "AND Attempts.IsFinished = true" : string.Empty)}
    {(@params.GroupIds?.Any() == true ? "AND Attempts.ConcreteEmployeeId IN (\r\n            SELECT Id FROM Employee WHERE IsActive = true AND GroupId IN (" + string.Join(", ", @params.GroupIds) + "))" : string.Empty)}
    {(@params.StartDate != default ? $"AND Attempts.StartTime >= to_timestamp('{@params.StartDate:yyyy-MM-dd HH:mm:ss}', 'YYYY-MM-DD HH24:MI:SS')" : string.Empty)}
    {(@params.EndDate == default ? string.Empty : $"AND Attempts.FinishTime <= to_timestamp('{@params.EndDate.AddDays(1).AddTicks(-1):yyyy-MM-dd HH:mm:ss}', 'YYYY-MM-DD HH24:MI:SS')")};";

            // Columns are read by ordinal in SELECT order because several share the name Name; the
            // initializers use them out of order (26 is the placement name, 27 MaxErrors, 28 the
            // group name). Null handling differs by field. IsPassed and IsCommercial fall back to
            // false, KnowledgeControlReason and MaxErrors to 0, UniqueId to Guid.Empty, the
            // employee's identity and additional fields to an empty string, and most other text to
            // null. Id, StartTime, TasksCount, ConcreteEmployeeId, employee Name, Surname and
            // AttemptType are read without a null check. Company, placement and course objects are
            // created even when their LEFT JOIN found no row.
            return _nativeDbConnection.GetList(query, reader => new T
            {
                Id = reader.GetGuid(0),
                IsDeleted = reader.GetBoolean(1),
                IsFinished = reader.GetBoolean(2),
                StartTime = reader.GetDateTime(3),
                FinishTime = reader.IsDBNull(4) ? (DateTime?)null : reader.GetDateTime(4),
                MistakesCount = reader.IsDBNull(5) ? (int?)null : reader.GetInt32(5),
                TasksCount = reader.GetInt32(6),
                ConcreteEmployeeId = reader.GetGuid(7),
                IsPassed = !reader.IsDBNull(8) && reader.GetBoolean(8),
                ExamAreas = !reader.IsDBNull(9) ? reader.GetString(9) : null,
                KnowledgeControlReason = (KnowledgeControlReason)(!reader.IsDBNull(10) ? reader.GetInt32(10) : 0),
                LastProtocolNumber = !reader.IsDBNull(11) ? reader.GetString(11) : null,
                RegistryNumber = !reader.IsDBNull(12) ? reader.GetString(12) : null,
                EmployeeMapped = new CachedEmployeeSchema
                {
                    Name = reader.GetString(13),
                    Surname = reader.GetString(14),
                    ThirdName = !reader.IsDBNull(15) ? reader.GetString(15) : null,
                    Number = !reader.IsDBNull(16) ? reader.GetString(16) : null,
                    Positions = !reader.IsDBNull(17) ? reader.GetString(17) : null,
                    CompanyMapped = new CachedCompanySchema()
                    {
                        Name = !reader.IsDBNull(18) ? reader.GetString(18) : null,
                        INN = !reader.IsDBNull(19) ? reader.GetString(19) : null
                    },
                    PlacementMapped = new CachedPlacementSchema()
                    {
                        Name = !reader.IsDBNull(26) ? reader.GetString(26) : null
                    },
                    Snils = !reader.IsDBNull(29) ? reader.GetString(29) : string.Empty,
                    Birthday = reader.IsDBNull(30) ? (DateTime?)null : reader.GetDateTime(30),
                    Citizenship = !reader.IsDBNull(31) ? reader.GetString(31) : string.Empty,
                    IdentificationNumber = !reader.IsDBNull(32) ? reader.GetString(32) : string.Empty,
                    AdditionalProperty_0 = !reader.IsDBNull(33) ? reader.GetString(33) : string.Empty,
                    AdditionalProperty_1 = !reader.IsDBNull(34) ? reader.GetString(34) : string.Empty,
                    AdditionalProperty_2 = !reader.IsDBNull(35) ? reader.GetString(35) : string.Empty,
                    AdditionalProperty_3 = !reader.IsDBNull(36) ? reader.GetString(36) : string.Empty,
                    AdditionalProperty_4 = !reader.IsDBNull(37) ? reader.GetString(37) : string.Empty,
                },
                TestMapped = new CachedCourseSchema()
                {
                    Code = !reader.IsDBNull(21) ? reader.GetString(21) : null,
                    Name = !reader.IsDBNull(20) ? reader.GetString(20) : null,
                    FileName = !reader.IsDBNull(23) ? reader.GetString(23) : null,
                    IsCommercial = !reader.IsDBNull(24) && reader.GetBoolean(24),
                    MaxErrors = !reader.IsDBNull(27) ? reader.GetInt32(27) : 0,
                    UniqueId = !reader.IsDBNull(22) ? reader.GetGuid(22) : Guid.Empty
                },
                AttemptTypeMapped = (AttemptType)reader.GetInt32(25),
                GroupMapped = new CachedGroupSchema()
                {
                    Name = !reader.IsDBNull(28) ? reader.GetString(28) : null
                }
            }).ToList();
        }
    }
}
