/*
 * Reads and inserts ProfileResults rows through hand-written SQL. GetAll selects Id plus Columns
 * and maps each row by ordinal. Insert builds a value array in the same order as Columns, binds it
 * as "@"-prefixed parameters and stores the returned key in each entity. Enums travel as integers
 * both ways.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The profile results ("ProfileResults") of a node's database, read and added as
    /// FluentProfileResult rows.
    /// </summary>
    public class DisconnectedProfileResultsRepository : BaseDisconnectedEntityRepository<FluentProfileResult>,
        IDisconnectedEntityRepositoryWithInsert<FluentProfileResult>
    {
        /// <summary>
        /// This order is shared by GetAll's ordinals (Columns[i] at ordinal i + 1, Id at 0) and
        /// Insert's value array, so all three must change together.
        /// </summary>
        private static readonly string[] Columns =
        {
            "EmployeeId", "GroupId", "ProfileId", "Timestamp", "NextDate", "DatePassed", "PreviousDate", "IsTemporary", "IsDeleted", "IsClosed",
            "ConcreteProfileId", "ConcreteEmployeeId", "KnowledgeControlReason", "ExamType", "ProtocolPath", "ProtocolNumber", "ManualFinish", "IsPassed"
        };

        public DisconnectedProfileResultsRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "ProfileResults")
        {
        }

        /// <summary>
        /// Takes no params and returns every row, ordered by Id.
        /// </summary>
        public ICollection<FluentProfileResult> GetAll()
        {
            // Timestamp, the three flags, ConcreteProfileId, ConcreteEmployeeId, ExamType and
            // ManualFinish are read with no NULL check, so those columns must hold values. NULL
            // employee, group and profile ids read as 0, and NULL dates, reason and IsPassed read
            // as null.
            return _nativeDbConnection.GetList($"SELECT Id, {string.Join(", ", Columns)} FROM {_table} ORDER BY Id", new Dictionary<string, object>(), r => new FluentProfileResult
                {
                    Id = r.GetInt32(0),
                    EmployeeId = r.IsDBNull(1) ? 0 : r.GetInt32(1),
                    GroupId = r.IsDBNull(2) ? 0 : r.GetInt32(2),
                    ProfileId = r.IsDBNull(3) ? 0 : r.GetInt32(3),
                    Timestamp = r.GetDateTime(4),
                    NextDate = r.IsDBNull(5) ? (DateTime?)null : r.GetDateTime(5),
                    DatePassed = r.IsDBNull(6) ? (DateTime?)null : r.GetDateTime(6),
                    PreviousDate = r.IsDBNull(7) ? (DateTime?)null : r.GetDateTime(7),
                    IsTemporary = r.GetBoolean(8),
                    IsDeleted = r.GetBoolean(9),
                    IsClosed = r.GetBoolean(10),
                    ConcreteProfileId = r.GetInt32(11),
                    ConcreteEmployeeId = r.GetGuid(12),
                    KnowledgeControlReason = r.IsDBNull(13) ? (KnowledgeControlReason?)null : (KnowledgeControlReason)r.GetInt32(13),
                    ExamType = (ProfileExamType)r.GetInt32(14),
                    ProtocolPath = r.IsDBNull(15) ? null : r.GetString(15),
                    ProtocolNumber = r.IsDBNull(16) ? null : r.GetString(16),
                    ManualFinish = r.GetBoolean(17),
                    IsPassed = r.IsDBNull(18) ? (bool?)null : r.GetBoolean(18)
                })
                .ToList();
        }

        /// <summary>
        /// Each result gets the Id its row is given.
        /// </summary>
        public void Insert(params FluentProfileResult[] entities)
        {
            foreach (var e in entities)
            {
                // Empty nullable values such as NextDate or IsPassed box to null and become
                // DBNull.Value below. The enums are cast to int, matching the casts back in
                // GetAll.
                var values = new object[]
                {
                    e.EmployeeId, e.GroupId, e.ProfileId, e.Timestamp, e.NextDate, e.DatePassed, e.PreviousDate, e.IsTemporary, e.IsDeleted, e.IsClosed,
                    e.ConcreteProfileId, e.ConcreteEmployeeId, (int?)e.KnowledgeControlReason, (int)e.ExamType, e.ProtocolPath, e.ProtocolNumber, e.ManualFinish, e.IsPassed
                };
                var parameters = new Dictionary<string, object>();
                for (var i = 0; i < Columns.Length; i++)
                    parameters["@" + Columns[i]] = values[i] ?? DBNull.Value;
                // There is one INSERT per entity, and RETURNING Id gives the generated key, which
                // is written into e.Id.
                e.Id = _nativeDbConnection.UniqueResult(
                    $"INSERT INTO {_table} ({string.Join(", ", Columns)}) VALUES ({string.Join(", ", Columns.Select(c => "@" + c))}) RETURNING Id;", parameters);
            }
        }
    }
}
