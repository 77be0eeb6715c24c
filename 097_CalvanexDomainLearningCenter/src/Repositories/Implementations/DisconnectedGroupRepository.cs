/*
 * Reads, inserts and updates groups through the native connection. All three operations share one
 * column list (Columns) and its matching parameter list (Values). Reading runs in two passes: rows
 * are mapped first while parent ids are set aside, then parents are linked from the groups read in
 * the same call. Exam settings are not read here: the caller passes them in by id, so they must be
 * loaded before the groups. Insert and Update both take their values from MakeParameters, so a
 * group is written under the same names it is read with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The groups (the "group" table; the login type stored by name), read, inserted and updated
    /// natively. A read group's parent is the read group of that id; its profile is not read.
    /// </summary>
    public class DisconnectedGroupRepository : BaseDisconnectedEntityRepository<Group>, IDisconnectedGroupRepository
    {
        /// <summary>
        /// Order matters. GetAll reads id and then these columns by position (id 0, prefix 1,
        /// through responsibleemail 16), and Update builds its SET list by splitting this text on
        /// commas. A column added here needs a matching entry in Values, in MakeParameters and in
        /// the reader.
        /// </summary>
        private const string Columns = @"prefix, name, description, logintype, exambegindate, examenddate, examsettingsid,
       durationofexam, isactive, parentgroupid, allowexam, allowexampreparation, isemployeeverificationrequired,
       requireconsentprocessingpersonaldata, requireconfirmationpersonaldata, responsibleemail";

        /// <summary>
        /// Must list the same columns in the same order as Columns for the INSERT.
        /// </summary>
        private const string Values = @"@prefix, @name, @description, @logintype, @exambegindate, @examenddate, @examsettingsid,
       @durationofexam, @isactive, @parentgroupid, @allowexam, @allowexampreparation, @isemployeeverificationrequired,
       @requireconsentprocessingpersonaldata, @requireconfirmationpersonaldata, @responsibleemail";

        /// <summary>
        /// The table name is quoted because GROUP is an SQL keyword.
        /// </summary>
        public DisconnectedGroupRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "\"group\"")
        {
        }

        /// <summary>
        /// examSettingsById must be non-null whenever any row has an exam settings id. An id
        /// missing from it leaves ExamSettings null instead of failing.
        /// </summary>
        public ICollection<Group> GetAll(IDictionary<int, ExamSettings> examSettingsById)
        {
            // Parent ids are kept per group until every row is mapped, because a parent's row may
            // come after its child's.
            var parentIds = new Dictionary<Group, int>();
            var groups = _nativeDbConnection.GetList($"SELECT id, {Columns} FROM {_table}",
                    new Dictionary<string, object>(),
                    reader =>
                    {
                        Func<int, bool> flag = i => !reader.IsDBNull(i) && reader.GetBoolean(i);
                        Func<int, string> text = i => reader.IsDBNull(i) ? null : reader.GetString(i);
                        ExamSettings examSettings = null;
                        // Column 7 is examsettingsid. TryGetValue leaves examSettings null for an
                        // unknown id.
                        if (!reader.IsDBNull(7))
                            examSettingsById.TryGetValue(reader.GetInt32(7), out examSettings);
                        // LoginType is stored as the enum member name, and NULL gives the default
                        // member. Column 10, parentgroupid, is not set here but handled after the
                        // mapping.
                        var group = new Group
                        {
                            Id = reader.GetInt32(0),
                            Prefix = text(1),
                            Name = text(2),
                            Description = text(3),
                            LoginType = reader.IsDBNull(4) ? default(LoginType) : (LoginType)Enum.Parse(typeof(LoginType), reader.GetString(4)),
                            ExamBeginDate = GetDateTimeOrDefault(reader, 5),
                            ExamEndDate = GetDateTimeOrDefault(reader, 6),
                            ExamSettings = examSettings,
                            DurationOfExam = GetIntOrDefault(reader, 8),
                            IsActive = flag(9),
                            AllowExam = flag(11),
                            AllowExamPreparation = flag(12),
                            IsEmployeeVerificationRequired = flag(13),
                            RequireConsentProcessingPersonalData = flag(14),
                            RequireConfirmationPersonalData = flag(15),
                            ResponsibleEmail = text(16)
                        };
                        if (!reader.IsDBNull(10))
                            parentIds.Add(group, reader.GetInt32(10));
                        return group;
                    })
                .ToList();

            // ToDictionary throws if two rows share an id.
            var groupsById = groups.ToDictionary(g => g.Id);
            foreach (var parentId in parentIds)
            {
                Group parent;
                // A parent id that is not among the groups read leaves ParentGroup null.
                if (groupsById.TryGetValue(parentId.Value, out parent))
                    parentId.Key.ParentGroup = parent;
            }

            return groups;
        }

        /// <summary>
        /// ParentGroup?.Id is read when each statement runs. A parent inserted in the same call
        /// must therefore come earlier in the array, so it already carries the id returned by
        /// RETURNING id.
        /// </summary>
        public void Insert(params Group[] entities)
        {
            foreach (var entity in entities)
            {
                entity.Id = _nativeDbConnection.UniqueResult($"INSERT INTO {_table} ({Columns}) VALUES ({Values}) RETURNING id", MakeParameters(entity));
            }
        }

        public void Update(params Group[] entities)
        {
            // Turns 'prefix, name, ...' into 'prefix = @prefix, name = @name, ...'. Trim strips
            // the spaces and line breaks that the verbatim Columns string holds.
            var assignments = string.Join(", ", Columns.Split(',').Select(c => c.Trim() + " = @" + c.Trim()));
            foreach (var entity in entities)
            {
                var parameters = MakeParameters(entity);
                // @id is added on top of MakeParameters because only the WHERE needs it. An id
                // that matches no row updates nothing.
                parameters.Add("@id", entity.Id);
                _nativeDbConnection.ExecuteUpdate($"UPDATE {_table} SET {assignments} WHERE id = @id", parameters);
            }
        }

        /// <summary>
        /// A null ExamSettings or ParentGroup gives a null id. LoginType is written by name so that
        /// GetAll can parse it back.
        /// </summary>
        private static Dictionary<string, object> MakeParameters(Group group)
        {
            return new Dictionary<string, object>
            {
                { "@prefix", group.Prefix },
                { "@name", group.Name },
                { "@description", group.Description },
                { "@logintype", group.LoginType.ToString() },
                { "@exambegindate", group.ExamBeginDate },
                { "@examenddate", group.ExamEndDate },
                { "@examsettingsid", group.ExamSettings?.Id },
                { "@durationofexam", group.DurationOfExam },
                { "@isactive", group.IsActive },
                { "@parentgroupid", group.ParentGroup?.Id },
                { "@allowexam", group.AllowExam },
                { "@allowexampreparation", group.AllowExamPreparation },
                { "@isemployeeverificationrequired", group.IsEmployeeVerificationRequired },
                { "@requireconsentprocessingpersonaldata", group.RequireConsentProcessingPersonalData },
                { "@requireconfirmationpersonaldata", group.RequireConfirmationPersonalData },
                { "@responsibleemail", group.ResponsibleEmail }
            };
        }
    }
}
