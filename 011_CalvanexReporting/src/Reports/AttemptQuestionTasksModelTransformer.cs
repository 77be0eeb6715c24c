/*
 * Builds a report model that holds exam attempts and their question tasks, filtered by date range,
 * course ids and attempt types. The incoming values are copied into a new model, and the date
 * strings in the copy are replaced by parsed DateTime values. An attempts repository is then
 * queried with the filter, and a tasks repository is queried with the resulting attempt ids. Tasks
 * are grouped by attempt and linked both ways, and the copy gains "Attempts" and
 * "AttemptQuestionTasks" while the caller's value collection is not modified.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;
using Calvanex.Reporting.Orl;
using AttemptType = Calvanex.Domain.Exam.AttemptType;

namespace Calvanex.Reporting.Reports
{
    public class AttemptQuestionTasksModelTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel model)
        {
            // Fails before any query when the shared course repository dependency has not been
            // set.
            if (Dependencies.CourseRepository == null)
                throw new InvalidOperationException("TransformersDependencies.CourseRepository isn't set");

            // Entries are copied one by one so the reassignments below replace values in the copy
            // only, and the caller's model keeps its raw string arrays.
            var copiedModel = new OrlModel();
            foreach (var kv in model.Values)
                copiedModel.Values.Add(kv);

            // Each date stays at default(DateTime) when its key is absent or neither parse
            // succeeds, and that default is what the repository filter receives.
            DateTime start = default(DateTime);
            DateTime end = default(DateTime);

            if (copiedModel.Values.ContainsKey("StartDate"))
            {
                // The value must be a string array with the date text in its first element;
                // another type throws InvalidCastException and an empty array throws
                // IndexOutOfRangeException.
                var argStart = (string[])copiedModel.Values["StartDate"];
                // The current culture is tried first, then the invariant culture; if both fail,
                // the entry keeps its raw string array and start is left at default.
                if (DateTime.TryParse(argStart[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out start) ||
                    DateTime.TryParse(argStart[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out start))
                {
                    copiedModel.Values["StartDate"] = start;
                }
            }

            if (copiedModel.Values.ContainsKey("EndDate"))
            {
                var argEnd = (string[])copiedModel.Values["EndDate"];
                if (DateTime.TryParse(argEnd[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out end) ||
                    DateTime.TryParse(argEnd[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out end))
                {
                    // Moves the model's end value to the last tick of that day, so day D becomes D
                    // 23:59:59.9999999; the local end passed to the filter below stays at
                    // midnight.
                    copiedModel.Values["EndDate"] = end.AddDays(1).AddTicks(-1);
                }
            }

            var connection = new NativeDbConnectionBasedOnSessionManager();
            var attemptsRepository = new DisconnectedExamAttemptSchemaRepository(connection, JALNOTIX.Core.PContext.ExecutingModule.Context.NodeData.Id);
            var attemptTasksRepository = new DisconnectedAttemptQuestionTasksRepository(connection);

            // Regular attempts only, used when the model carries no protocol model.
            var attemptTypes = new List<AttemptType> {AttemptType.Regular };
            if (model.ProtocolModel != null)
            {
                // AttemptTypes is a "#"-separated list of DisconnectedAttemptType names, such as
                // "Regular#Exam"; an unknown name makes Enum.Parse throw, and null or empty gives
                // an empty array.
                var filterAttemptTypes = string.IsNullOrEmpty(model.ProtocolModel.AttemptTypes)
                    ? new DisconnectedAttemptType[0]
                    : model.ProtocolModel.AttemptTypes.Split(new[] { "#" }).Select(x => (DisconnectedAttemptType)Enum.Parse(typeof (DisconnectedAttemptType), x)).ToArray();

                // Only Regular, Research and Exam are mapped to the domain AttemptType; any other
                // parsed value adds nothing.
                if (filterAttemptTypes.Any())
                {
                    attemptTypes = new List<AttemptType>();
                    if (filterAttemptTypes.Contains(DisconnectedAttemptType.Regular)) attemptTypes.Add(AttemptType.Regular);
                    if (filterAttemptTypes.Contains(DisconnectedAttemptType.Research)) attemptTypes.Add(AttemptType.Research);
                    if (filterAttemptTypes.Contains(DisconnectedAttemptType.Exam)) attemptTypes.Add(AttemptType.Exam);
                }
                else
                {
                    // A protocol model that lists no types selects all three, unlike the missing
                    // protocol model, which keeps Regular only.
                    attemptTypes = new List<AttemptType> {AttemptType.Regular, AttemptType.Research, AttemptType.Exam};
                }
            }

            var attemptParams = new ExamAttemptSchemaRepositoryParams
            {
                AttemptTypes = attemptTypes,
                CachedCoursesId = copiedModel.Values.ContainsKey("Courses") ? (ICollection<string>)copiedModel.Values["Courses"] : null,
                DateBegin = start,
                DateEnd = end
            };

            var attempts = attemptsRepository.GetAll(attemptParams).ToList();

            // ToDictionary throws if two attempts share an id.
            var attemptMap = attempts.ToDictionary(e => e.Id);
            var allIds = attemptMap.Keys;
            var tasks = attemptTasksRepository.GetAll(allIds);

            // Tasks without an attempt are left out of the linking but stay in the task list
            // stored in the model.
            var tasksByAttemptId = tasks
                .Where(e => e.AttemptMapped != null)
                .GroupBy(e => e.AttemptMapped.Id)
                .ToDictionary(e => e.Key, e => e.ToList());
            // Each task's AttemptMapped is replaced by the attempt instance from the list, so a
            // task leads to the same object that holds its TasksMapped; attempts with no tasks
            // keep TasksMapped as the repository returned it.
            foreach (var kv in attemptMap)
            {
                if (tasksByAttemptId.ContainsKey(kv.Key))
                {
                    kv.Value.TasksMapped = tasksByAttemptId[kv.Key];
                    foreach (var taskSchema in tasksByAttemptId[kv.Key])
                    {
                        taskSchema.AttemptMapped = kv.Value;
                    }
                }
            }

            copiedModel.Values["Attempts"] = attempts;
            copiedModel.Values["AttemptQuestionTasks"] = tasks;
            return copiedModel;
        }
    }
}
