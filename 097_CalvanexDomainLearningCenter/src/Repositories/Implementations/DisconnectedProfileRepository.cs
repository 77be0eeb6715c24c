/*
 * Maps the profile table to Profile entities through hand-written SQL. GetAll selects Id plus
 * every name in Columns and Map turns each row into a Profile, while Insert and Update write the
 * same columns from Parameters, one statement per entity. Columns, the value array in Parameters
 * and the ordinals in Map form one list that must keep one order; ordinal n in Map is Columns[n -
 * 1] because Id is read first. NULL numbers, flags and dates are read as 0, false or
 * default(DateTime), so a later Update writes those values back instead of NULL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The profiles ("profile") of a node's database. Reading takes an optional dictionary of
    /// additional events by profile id (a profile missing from it gets an empty list); the
    /// ExamSettings of a profile carries only its Id; the access group is not read nor written.
    /// </summary>
    public class DisconnectedProfileRepository : BaseReadDisconnectedEntityRepositoryWithParams<Profile>,
        IDisconnectedEntityRepositoryWithInsert<Profile>,
        IDisconnectedEntityRepositoryWithUpdate<Profile>
    {
        /// <summary>
        /// Shared by all three statements. Adding a column means adding its value at the same index
        /// in Parameters and a read at the next ordinal in Map; ExamSettingsId carries the
        /// ExamSettings reference.
        /// </summary>
        private static readonly string[] Columns =
        {
            "Name", "ExamTimeRestriction", "ExamTimeLimit", "AllowNavigateQuestions", "RandomAnswersOrder", "UILocale", "AllowExamPreparation",
            "AllowExam", "PreparationExamTestsAccess", "IsSelected", "AlternativeName", "Periodicity", "ExamEarlyAccessInDays", "ExamArea",
            "AutoFillAreas", "IsGlobal", "IsPreliminaryExamRequired", "IsSaveToProtocol", "PrepareIsAlwaysAvailable",
            "FinishProfilesAfterProctoringResultReceived", "Tags", "AllowSync", "FinalTestId", "ChangeInCoursesDate",
            "AdditionalEventsLastModified", "CourseLastReswitched", "LimitFailedPasses", "ExamSettingsId", "IsActivationCodeRequired",
            "AutoPrerareAditionalEventsCreation", "AllowCloseWithUnsatisfactoryResults", "DaysToReopen", "IsLocked", "IsActive",
            "LearningDurationInHours", "ResponsibleEmail", "ExcludeFromEmailNotifications"
        };

        public DisconnectedProfileRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "profile")
        {
        }

        public override ICollection<Profile> GetAll(params object[] @params)
        {
            // Without a dictionary among the params this stays null, and each profile then gets
            // its own empty list.
            var additionalEventsByProfileId = TryGetDisorderedParamOrDefault<IDictionary<int, List<AdditionalEvent>>>(@params);

            // Map reads by ordinal, so the select list must be Id followed by Columns in this
            // order.
            return _nativeDbConnection.GetList($"SELECT Id, {string.Join(", ", Columns)} FROM {_table} ORDER BY Id", new Dictionary<string, object>(), r =>
                {
                    var profile = Map(r);
                    // A found list is assigned as it is, not copied; a profile absent from the
                    // dictionary gets a new empty list, never null.
                    profile.AdditionalEvents = additionalEventsByProfileId != null && additionalEventsByProfileId.TryGetValue(profile.Id, out var events)
                        ? events
                        : new List<AdditionalEvent>();
                    return profile;
                })
                .ToList();
        }

        /// <summary>
        /// Each profile gets the Id its row is given.
        /// </summary>
        public void Insert(params Profile[] entities)
        {
            foreach (var profile in entities)
            {
                var parameters = Parameters(profile);
                // RETURNING Id hands back the key the database generates. The value from
                // UniqueResult goes into profile.Id, so after the call each inserted profile
                // carries its new key.
                profile.Id = _nativeDbConnection.UniqueResult(
                    $"INSERT INTO {_table} ({string.Join(", ", Columns)}) VALUES ({string.Join(", ", Columns.Select(c => "@" + c))}) RETURNING Id;", parameters);
            }
        }

        public void Update(params Profile[] entities)
        {
            foreach (var profile in entities)
            {
                var parameters = Parameters(profile);
                // Id is not in Columns, so it is added separately for the WHERE clause. The SET
                // list covers every column, so the whole row is overwritten from the entity.
                parameters["@Id"] = profile.Id;
                _nativeDbConnection.ExecuteUpdate(
                    $"UPDATE {_table} SET {string.Join(", ", Columns.Select(c => c + " = @" + c))} WHERE Id = @Id", parameters);
            }
        }

        private static Dictionary<string, object> Parameters(Profile p)
        {
            // Index i here must be the value for Columns[i]. The enum is stored by its name via
            // ToString, which Map parses back with Enum.Parse, and a missing ExamSettings gives a
            // null ExamSettingsId.
            var values = new object[]
            {
                p.Name, p.ExamTimeRestriction.ToString(), p.ExamTimeLimit, p.AllowNavigateQuestions, p.RandomAnswersOrder, p.UILocale, p.AllowExamPreparation,
                p.AllowExam, p.PreparationExamTestsAccess, p.IsSelected, p.AlternativeName, p.Periodicity, p.ExamEarlyAccessInDays, p.ExamArea,
                p.AutoFillAreas, p.IsGlobal, p.IsPreliminaryExamRequired, p.IsSaveToProtocol, p.PrepareIsAlwaysAvailable,
                p.FinishProfilesAfterProctoringResultReceived, p.Tags, p.AllowSync, p.FinalTestId, p.ChangeInCoursesDate,
                p.AdditionalEventsLastModified, p.CourseLastReswitched, p.LimitFailedPasses, p.ExamSettings?.Id, p.IsActivationCodeRequired,
                p.AutoPrerareAditionalEventsCreation, p.AllowCloseWithUnsatisfactoryResults, p.DaysToReopen, p.IsLocked, p.IsActive,
                p.LearningDurationInHours, p.ResponsibleEmail, p.ExcludeFromEmailNotifications
            };
            var parameters = new Dictionary<string, object>();
            // Each name gets an "@" prefix to match the placeholders, and C# nulls become
            // DBNull.Value so the provider sends NULL.
            for (var i = 0; i < Columns.Length; i++)
                parameters["@" + Columns[i]] = values[i] ?? DBNull.Value;
            return parameters;
        }

        private static Profile Map(IDataReader r)
        {
            // Ordinal 0 is Id and ordinal n is Columns[n - 1]; for example, 28 is ExamSettingsId,
            // read into an ExamSettings that holds only that Id. A stored text that names no
            // ExamTimeLimit member makes Enum.Parse throw.
            return new Profile
            {
                Id = r.GetInt32(0),
                Name = Text(r, 1),
                ExamTimeRestriction = r.IsDBNull(2) ? default(ExamTimeLimit) : (ExamTimeLimit)Enum.Parse(typeof(ExamTimeLimit), r.GetString(2)),
                ExamTimeLimit = r.IsDBNull(3) ? (int?)null : r.GetInt32(3),
                AllowNavigateQuestions = Bool(r, 4),
                RandomAnswersOrder = Bool(r, 5),
                UILocale = Text(r, 6),
                AllowExamPreparation = Bool(r, 7),
                AllowExam = Bool(r, 8),
                PreparationExamTestsAccess = Bool(r, 9),
                IsSelected = Bool(r, 10),
                AlternativeName = Text(r, 11),
                Periodicity = Int(r, 12),
                ExamEarlyAccessInDays = Int(r, 13),
                ExamArea = Text(r, 14),
                AutoFillAreas = Bool(r, 15),
                IsGlobal = Bool(r, 16),
                IsPreliminaryExamRequired = Bool(r, 17),
                IsSaveToProtocol = Bool(r, 18),
                PrepareIsAlwaysAvailable = Bool(r, 19),
                FinishProfilesAfterProctoringResultReceived = Bool(r, 20),
                Tags = Text(r, 21),
                AllowSync = Bool(r, 22),
                FinalTestId = r.IsDBNull(23) ? (Guid?)null : r.GetGuid(23),
                ChangeInCoursesDate = Date(r, 24),
                AdditionalEventsLastModified = Date(r, 25),
                CourseLastReswitched = Date(r, 26),
                LimitFailedPasses = Int(r, 27),
                ExamSettings = r.IsDBNull(28) ? null : new ExamSettings { Id = r.GetInt32(28) },
                IsActivationCodeRequired = Bool(r, 29),
                AutoPrerareAditionalEventsCreation = Bool(r, 30),
                AllowCloseWithUnsatisfactoryResults = Bool(r, 31),
                DaysToReopen = Int(r, 32),
                IsLocked = Bool(r, 33),
                IsActive = Bool(r, 34),
                LearningDurationInHours = Int(r, 35),
                ResponsibleEmail = Text(r, 36),
                ExcludeFromEmailNotifications = Bool(r, 37)
            };
        }

        /// <summary>
        /// A NULL text reads as null, which Parameters turns back into NULL on write.
        /// </summary>
        private static string Text(IDataReader r, int ordinal) => r.IsDBNull(ordinal) ? null : r.GetString(ordinal);

        /// <summary>
        /// A NULL flag counts as false.
        /// </summary>
        private static bool Bool(IDataReader r, int ordinal) => !r.IsDBNull(ordinal) && r.GetBoolean(ordinal);

        /// <summary>
        /// A NULL integer reads as 0, so NULL and 0 can't be told apart afterwards.
        /// </summary>
        private static int Int(IDataReader r, int ordinal) => r.IsDBNull(ordinal) ? 0 : r.GetInt32(ordinal);

        /// <summary>
        /// A NULL date reads as default(DateTime), and Parameters then writes that value back.
        /// </summary>
        private static DateTime Date(IDataReader r, int ordinal) => r.IsDBNull(ordinal) ? default(DateTime) : r.GetDateTime(ordinal);
    }
}
