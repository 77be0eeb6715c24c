/*
 * Builds a report model of attempt data filtered by date range and study flows. The model values
 * are copied, StartDate and EndDate are parsed as in the other attempt transformers, and study
 * flow Guids are collected from a "#"-separated string. A filter and a repository then come from
 * two virtual methods, and the query result is stored under "AttemptDto". Because those methods
 * are virtual, a subclass can change the filter or the data source while Transform keeps the
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Reporting.Orl;

namespace Calvanex.Reporting.Reports
{
    public class AttemptStudyFlowModelTransformer : IModelTransformer
    {
        public OrlModel Transform(OrlModel model)
        {
            var copiedModel = new OrlModel();
            foreach (var kv in model.Values)
                copiedModel.Values.Add(kv);

            DateTime start = default(DateTime);
            DateTime end = default(DateTime);

            if (copiedModel.Values.ContainsKey("StartDate"))
            {
                var argStart = (string[])copiedModel.Values["StartDate"];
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
                    // Only the model value moves to the day's last tick; the local end given to
                    // GetFilter stays at midnight of that day.
                    copiedModel.Values["EndDate"] = end.AddDays(1).AddTicks(-1);
                }
            }

            var studyFlowIds = new List<Guid>();
            if (copiedModel.Values.ContainsKey("StudyFlows"))
            {
                var studyFlows = (string[])copiedModel.Values["StudyFlows"];
                // Only the first array element is read; "idA#bad#idB" yields two Guids, and
                // entries that don't parse are skipped without error.
                var studyFlowsFiltered = studyFlows[0].Split(new[] { '#' });
                foreach (var userGroupId in studyFlowsFiltered)
                {
                    Guid id;
                    if (Guid.TryParse(userGroupId, out id))
                    {
                        studyFlowIds.Add(id);
                    }
                }
            }
            
            var rep = GetDisconnectedRepository();
            var filter = GetFilter(start, end, studyFlowIds);

            // The repository result is stored as returned, without copying it to a list.
            copiedModel.Values["AttemptDto"] = rep.GetAll(filter);

            return copiedModel;
        }

        /// <summary>
        /// OnlyFinished is true whenever either date is missing or failed to parse, so a query
        /// without a full range returns only finished attempts.
        /// </summary>
        protected virtual ExamAttemptSchemaByGroupsAndStudyFlowsRepositoryParams GetFilter(DateTime start, DateTime end, IList<Guid> studyFlowIds)
        {
            return new ExamAttemptSchemaByGroupsAndStudyFlowsRepositoryParams()
            {
                StartDate = start,
                EndDate = end,
                StudyFlowIds = studyFlowIds,
                OnlyFinished = start == default(DateTime) || end == default(DateTime),
            };
        }

        /// <summary>
        /// Each call opens a new session-based connection for the repository.
        /// </summary>
        protected virtual IDisconnectedExamAttemptSchemaRepositoryByStudyFlows GetDisconnectedRepository()
        {
            var dbConnection = new NativeDbConnectionBasedOnSessionManager();
            return new DisconnectedExamAttemptSchemaRepositoryByStudyFlows(dbConnection);
        }
    }
}
