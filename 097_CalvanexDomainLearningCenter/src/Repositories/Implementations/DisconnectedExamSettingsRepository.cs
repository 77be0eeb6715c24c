/*
 * Reads every row of the exam settings table through the native connection and turns each into an
 * ExamSettings object. The base class is given the table name.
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
    /// The exam settings (the ExamSettings table; the time restriction stored by name), read
    /// natively.
    /// </summary>
    public class DisconnectedExamSettingsRepository : BaseDisconnectedEntityRepository<ExamSettings>,
        IReadOnlyDisconnectedEntityRepository<ExamSettings>
    {
        public DisconnectedExamSettingsRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "examsettings")
        {
        }

        public ICollection<ExamSettings> GetAll(params object[] @params)
        {
            // _table is the name given to the base constructor, examsettings. The query has no
            // ORDER BY, so rows come in no set order.
            return _nativeDbConnection.GetList($@"
SELECT id, blockexamfromdifferentworkplaces, issimultaneousexamandpreparationallowed, name, allownavigatequestions,
       randomanswersorder, examtimelimit, examtimerestriction, enableproctoring, proctoringsystemurl,
       proctoringresultapiurl, proctoringtags, proctoringtemplate, examphotofixation
  FROM {_table}",
                    new Dictionary<string, object>(),
                    reader =>
                    {
                        // A NULL boolean column reads as false instead of throwing.
                        Func<int, bool> flag = i => !reader.IsDBNull(i) && reader.GetBoolean(i);
                        // A NULL text column reads as null.
                        Func<int, string> text = i => reader.IsDBNull(i) ? null : reader.GetString(i);
                        // Positions follow the SELECT list. ExamTimeLimit stays null when its
                        // column is NULL. The restriction column holds an enum member name that is
                        // parsed back into ExamTimeLimit. NULL gives the enum's default, and a
                        // name with no matching member makes Enum.Parse throw.
                        return new ExamSettings
                        {
                            Id = reader.GetInt32(0),
                            BlockExamFromDifferentWorkplaces = flag(1),
                            IsSimultaneousExamAndPreparationAllowed = flag(2),
                            Name = text(3),
                            AllowNavigateQuestions = flag(4),
                            RandomAnswersOrder = flag(5),
                            ExamTimeLimit = reader.IsDBNull(6) ? (int?)null : reader.GetInt32(6),
                            ExamTimeRestriction = reader.IsDBNull(7) ? default(ExamTimeLimit) : (ExamTimeLimit)Enum.Parse(typeof(ExamTimeLimit), reader.GetString(7)),
                            EnableProctoring = flag(8),
                            ProctoringSystemUrl = text(9),
                            ProctoringResultApiUrl = text(10),
                            ProctoringTags = text(11),
                            ProctoringTemplate = text(12),
                            ExamPhotoFixation = flag(13)
                        };
                    })
                .ToList();
        }
    }
}
