/*
 * Reads, inserts and updates profile result rows in the ProfileResults table through a native
 * connection. GetAll picks its filters out of untyped arguments by type and selects columns in a
 * fixed order. It links each row to cached profile, employee and group objects, taken from
 * dictionaries that are also passed in the arguments. Insert writes each entity with named
 * parameters and stores the generated id back on it. Update renders a literal UPDATE statement per
 * entity and hands them to the base ExecuteBatch. The Mapped references are what Insert and Update
 * write back as ProfileId, EmployeeId and GroupId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedProfileResultRepository : BaseReadDisconnectedEntityRepositoryWithParams<ProfileResultSchema>, IDisconnectedEntityRepositoryWithInsert<ProfileResultSchema>, IDisconnectedEntityRepositoryWithUpdate<ProfileResultSchema>
    {
        /// <summary>
        /// Passes the connection and the name "ProfileResults" to the base repository.
        /// </summary>
        public DisconnectedProfileResultRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "ProfileResults")
        {
        }
        
        /// <summary>
        /// Arguments are recognised by type, not position: an IList&lt;Guid&gt; of employee ids, an
        /// IList&lt;int&gt; of profile ids, and Dictionary&lt;int, ...&gt; lookups for cached
        /// profiles, employees and groups. Arguments of any other type are ignored, and without
        /// filters every row is read.
        /// </summary>
        public override ICollection<ProfileResultSchema> GetAll(params object[] @params)
        {
            string crit = string.Empty;
            foreach (var param in @params)
            {
                // If several non-empty Guid lists are passed, the last one wins.
                if (param is IList<Guid> concreteEmployees && concreteEmployees.Count > 0)
                {
                    crit = $" ConcreteEmployeeId IN ({string.Join(", ", concreteEmployees.Select(e => string.Format("'{0}'", e)))})";
                }
            }

            foreach (var param in @params)
            {
                if (param is IList<int> concreteProfiles && concreteProfiles.Count > 0)
                {
                    // Each non-empty IList<int> adds another AND-joined clause, with the numbers
                    // quoted as text. For example, employees {g} and profiles {3, 7} give "
                    // ConcreteEmployeeId IN ('g') AND ConcreteProfileId IN ('3', '7')".
                    crit = crit + (crit.Length > 0 ? " AND" : string.Empty) + $" ConcreteProfileId IN ({string.Join(", ", concreteProfiles.Select(p => string.Format("'{0}'", p)))})";
                }
            }

            if (crit.Length > 0)
            {
                // crit starts with a space, so this yields "WHERE ConcreteEmployeeId ...". An
                // empty crit leaves the FROM clause bare.
                crit = "WHERE" + crit;
            }
            // The column order here fixes the reader indices used below. ProfileId 12, EmployeeId
            // 13 and GroupId 14 feed the lookups, ProtocolPath is 15 and IsPassed 16.
            var sqlCommandText = $@"
SELECT 
    Id,
    IsTemporary,
    IsDeleted,
    IsClosed,
    Timestamp,
    NextDate,
    DatePassed,
    PreviousDate,
    KnowledgeControlReason,
    ConcreteEmployeeId,
    ConcreteProfileId,
    ExamType,
    ProfileId,
    EmployeeId,
    GroupId,
    ProtocolPath,
    IsPassed,
    ProtocolNumber,
    NotApprovedByProctoring,
    AttemptsScores,
    ManualFinish
FROM {_table} {crit};";
            // Each lookup can be null; the code below checks for that, and in that case the
            // matching Mapped reference stays null for every row.
            var cachedProfilesById = TryGetDisorderedParamOrDefault<Dictionary<int, CachedProfileSchema>>(@params);
            var cachedEmployeesById = TryGetDisorderedParamOrDefault<Dictionary<int, CachedEmployeeSchema>>(@params);
            var cachedGroupsById = TryGetDisorderedParamOrDefault<Dictionary<int, CachedGroupSchema>>(@params);

            return _nativeDbConnection.GetList<ProfileResultSchema>(sqlCommandText, reader =>
            {
                CachedProfileSchema cachedProfile = null;
                CachedEmployeeSchema cachedEmployee = null;
                CachedGroupSchema cachedGroup = null;

                if (!reader.IsDBNull(12)
                    && cachedProfilesById != null)
                {
                    var id = reader.GetInt32(12);
                    // A profile id missing from the lookup leaves cachedProfile null, and a later
                    // Update of this entity writes NULL into ProfileId.
                    if (cachedProfilesById.ContainsKey(id))
                        cachedProfile = cachedProfilesById[id];
                }
                if (!reader.IsDBNull(13)
                    && cachedEmployeesById != null)
                {
                    var id = reader.GetInt32(13);
                    // An employee id missing from the lookup still yields a CachedEmployeeSchema
                    // holding just that id. That way Insert and Update write the same EmployeeId
                    // back.
                    if (cachedEmployeesById.ContainsKey(id))
                        cachedEmployee = cachedEmployeesById[id];
                    else
                        cachedEmployee = new CachedEmployeeSchema { Id = id };
                }
                
                if (!reader.IsDBNull(14)
                    && cachedGroupsById != null)
                {
                    var id = reader.GetInt32(14);
                    // As with the profile, a group id missing from the lookup leaves the reference
                    // null, and Update then writes NULL into GroupId.
                    if (cachedGroupsById.ContainsKey(id))
                        cachedGroup = cachedGroupsById[id];
                    
                }

                // Columns 0 to 4 and 9 to 11 are read without a null check, so they must hold
                // values. ProtocolNumber, NotApprovedByProctoring, AttemptsScores and ManualFinish
                // are read from columns 17 to 20.
                return new ProfileResultSchema
                {
                    Id = reader.GetInt32(0),
                    IsTemporary = reader.GetBoolean(1),
                    IsDeleted = reader.GetBoolean(2),
                    IsClosed = reader.GetBoolean(3),
                    Timestamp = reader.GetDateTime(4),
                    NextDate = reader.IsDBNull(5) ? null : (DateTime?)reader.GetDateTime(5),
                    DatePassed = reader.IsDBNull(6) ? null : (DateTime?)reader.GetDateTime(6),
                    PreviousDate = reader.IsDBNull(7) ? null : (DateTime?)reader.GetDateTime(7),
                    KnowledgeControlReason = (reader.IsDBNull(8) ? null : (KnowledgeControlReason?)reader.GetInt32(8)),
                    ConcreteEmployeeId = reader.GetGuid(9),
                    ConcreteProfileId = reader.GetInt32(10),
                    ExamType = (ProfileExamType)reader.GetInt32(11),
                    ProfileMapped = cachedProfile,
                    EmployeeMapped = cachedEmployee,
                    GroupMapped = cachedGroup,
                    ProtocolPath = reader.IsDBNull(15) ? null : reader.GetString(15),
                    IsPassed = reader.IsDBNull(16) ? null : (bool?)reader.GetBoolean(16),
                    ProtocolNumber = reader.IsDBNull(17) ? null : reader.GetString(17),
                    NotApprovedByProctoring = reader.IsDBNull(18) ? null : (bool?)reader.GetBoolean(18),
                    AttemptsScores = reader.IsDBNull(19) ? null : reader.GetString(19),
                    ManualFinish = !reader.IsDBNull(20) && reader.GetBoolean(20),
                };
            }).ToList();
        }

        /// <summary>
        /// Entities are inserted one at a time as typed named parameters. Absent Mapped references
        /// give a null parameter, text is trimmed but kept even when blank, and enums go in as
        /// their integer values.
        /// </summary>
        public void Insert(params ProfileResultSchema[] entities)
        {
            // The Id column is left to the database, and RETURNING id sends the new key back.
            var sqlCommandText = $@"
INSERT INTO {_table} 
(IsTemporary, IsDeleted, Timestamp, NextDate, DatePassed, PreviousDate, KnowledgeControlReason, ConcreteEmployeeId, ConcreteProfileId, ExamType, ProfileId, EmployeeId, GroupId, ProtocolPath, ProtocolNumber, IsClosed, NotApprovedByProctoring, AttemptsScores, ManualFinish, IsPassed) 
VALUES (@istemporary, @isdeleted, @timestamp, @nextdate, @datepassed, @previousdate, @knowledgecontrolreason, @concreteemployeeid, @concreteprofileid, @examtype, @profileid, @employeeid, @groupid, @protocolpath, @protocolnumber, @isclosed, @notapprovedbyproctoring, @attemptsscores, @manualfinish, @ispassed) RETURNING id;";

            foreach (var shema in entities)
            {
                var param = new Dictionary<string, object>()
                {
                    { "@istemporary", shema.IsTemporary },
                    { "@isdeleted", shema.IsDeleted },
                    { "@timestamp", shema.Timestamp },
                    { "@nextdate", shema.NextDate },
                    { "@datepassed", shema.DatePassed },
                    { "@previousdate", shema.PreviousDate },
                    { "@knowledgecontrolreason", (int?)shema.KnowledgeControlReason },
                    { "@concreteemployeeid", shema.ConcreteEmployeeId },
                    { "@concreteprofileid", shema.ConcreteProfileId },
                    { "@examtype", (int)shema.ExamType },
                    { "@profileid", shema.ProfileMapped?.Id },
                    { "@employeeid", shema.EmployeeMapped?.Id },
                    { "@groupid", shema.GroupMapped?.Id },
                    { "@protocolpath", shema.ProtocolPath?.Trim() },
                    { "@protocolnumber", shema.ProtocolNumber?.Trim() },
                    { "@isclosed", shema.IsClosed },
                    { "@notapprovedbyproctoring", shema.NotApprovedByProctoring },
                    { "@attemptsscores", shema.AttemptsScores?.Trim() },
                    { "@manualfinish", shema.ManualFinish },
                    { "@ispassed", shema.IsPassed }
                };
                // The returned key is written onto the caller's entity, so each object passed in
                // holds its database id afterwards.
                shema.Id = _nativeDbConnection.UniqueResult(sqlCommandText, param);
            }
        }

        /// <summary>
        /// Each entity is matched by Id, so Id must already hold the database key, for example from
        /// GetAll or Insert.
        /// </summary>
        public void Update(params ProfileResultSchema[] entities)
        {
            // The triple braces survive interpolation as format placeholders. In the $@ string,
            // "{{{2}}}" becomes "{2}" while {_table} is filled at once, and string.Format fills
            // {2} later, so IsTemporary = '{{{2}}}' ends as IsTemporary = 'true'. Quoted
            // placeholders receive bare values; the others receive numbers, NULL or a value the
            // code below has already quoted. KnowledgeControlReason uses the "d" format, which
            // writes its integer value, the same form Insert stores.
            var sqlCommandText = $@"
UPDATE {_table} 
SET 
    IsTemporary = '{{{2}}}',
    IsDeleted  = '{{{3}}}',
    Timestamp  = '{{{4}}}',
    NextDate = {{{5}}},
    DatePassed  = {{{6}}},
    PreviousDate  = {{{7}}},
    KnowledgeControlReason  = {{{8}}},
    ConcreteEmployeeId = '{{{9}}}',
    ConcreteProfileId = {{{10}}},
    ExamType = {{{11}}},
    ProfileId = {{{12}}},
    EmployeeId = {{{13}}},
    GroupId = {{{14}}},
    IsClosed = '{{{15}}}',
    ProtocolPath = {{{16}}},
    ProtocolNumber = {{{17}}},
    NotApprovedByProctoring = {{{18}}},
    AttemptsScores = {{{19}}},
    ManualFinish = {{{20}}},
    IsPassed = {{{21}}}
WHERE Id = {{{1}}}";
            // _table is passed as argument 0 only to keep the indices aligned, since the template
            // has no {0}. Every column is overwritten. Text
            // is trimmed and its single quotes doubled, and blank text becomes NULL, unlike in
            // Insert. Dates are written without fractions of a second. NotApprovedByProctoring is
            // written as 'True' or 'False', which PostgreSQL accepts as a boolean.
            ExecuteBatch(entities, 10, e => string.Format(sqlCommandText,
                _table, e.Id,
                e.IsTemporary ? "true" : "false",
                e.IsDeleted ? "true" : "false",
                e.Timestamp.ToString("yyyy-MM-dd HH:mm:ss"),
                e.NextDate.HasValue ? "'" + e.NextDate.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'" : "NULL",
                e.DatePassed.HasValue ? "'" + e.DatePassed.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'" : "NULL",
                e.PreviousDate.HasValue ? "'" + e.PreviousDate.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'" : "NULL",
                e.KnowledgeControlReason.HasValue ? e.KnowledgeControlReason.Value.ToString("d") : "NULL",
                e.ConcreteEmployeeId,
                e.ConcreteProfileId,
                (int)e.ExamType,
                e.ProfileMapped != null ? $"{e.ProfileMapped.Id}" : "NULL",
                e.EmployeeMapped != null ? $"{e.EmployeeMapped.Id}" : "NULL",
                e.GroupMapped != null ? $"{e.GroupMapped.Id}" : "NULL",
                e.IsClosed ? "true" : "false",
                !string.IsNullOrWhiteSpace(e.ProtocolPath) ? $"'{e.ProtocolPath.Trim().Replace("'", "''")}'" : "NULL",
                !string.IsNullOrWhiteSpace(e.ProtocolNumber) ? $"'{e.ProtocolNumber.Trim().Replace("'", "''")}'" : "NULL",
                (e.NotApprovedByProctoring != null) ? $"'{e.NotApprovedByProctoring.Value}'" : "NULL",
                !string.IsNullOrWhiteSpace(e.AttemptsScores) ? $"'{e.AttemptsScores.Trim().Replace("'", "''")}'" : "NULL",
                e.ManualFinish ? "true" : "false",
                (e.IsPassed == null ? "NULL" : ( e.IsPassed.Value ? "true" : "false") ))
            );
        }
    }
}
