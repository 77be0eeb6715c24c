/*
 * Builds the flat row list for the study-flow attempt monitoring report and stores it in the model
 * under "AttemptStudyFlowMonitoring". GetMonitoringData reads a hierarchy of professions, exams,
 * employees and attempts from a repository, then walks it depth-first, making one row per attempt.
 * It builds display strings for each row and computes the finish time with GetTimeFinish. The
 * repository comes from a virtual factory method, so a subclass can change the data source and
 * keep all of the flattening and formatting logic.
 */
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;

namespace Calvanex.Reporting.Reports
{
    public class AttemptStudyFlowModelTransformer : IModelTransformer
    {
        /// <summary>
        /// Changes the passed model in place and returns that same instance. Any existing
        /// "AttemptStudyFlowMonitoring" value is overwritten.
        /// </summary>
        public OrlModel Transform(OrlModel orlModel)
        {
            var monitoringData = GetMonitoringData(orlModel);
            orlModel.Values["AttemptStudyFlowMonitoring"] = monitoringData;

            return orlModel;
        }

        /// <summary>
        /// Override point for the data source. Each call opens a new disconnected repository over
        /// the session manager's native connection.
        /// </summary>
        protected virtual IDisconnectedExamAttemptSchemaRepositoryByStudyFlows GetDisconnectedRepository()
        {
            return new DisconnectedExamAttemptSchemaRepositoryByStudyFlows(new NativeDbConnectionBasedOnSessionManager());
        }

        private List<AttemptStudyFlowMonitoringData> GetMonitoringData(OrlModel orlModel)
        {
            var professionRepository = GetDisconnectedRepository();

            var attemptTimeBegin = orlModel.AttemptStudyFlowModel.TimeBegin;
            var attemptTimeEnd = orlModel.AttemptStudyFlowModel.TimeEnd;

            // A null StudyFlowId sends null rather than an array, so no study-flow filter is
            // applied. A set id is wrapped in a single-element array.
            var professions = professionRepository.GetAll(orlModel.AttemptStudyFlowModel.CalvanexMaterialId,
                                                          orlModel.AttemptStudyFlowModel.ExamId,
                                                          orlModel.AttemptStudyFlowModel.EmployeeExamId,
                                                          attemptTimeBegin,
                                                          attemptTimeEnd,
                                                          orlModel.AttemptStudyFlowModel.ExamProtocolsFilter,
                                                          orlModel.AttemptStudyFlowModel.StudyFlowId == null ? null : new[] { orlModel.AttemptStudyFlowModel.StudyFlowId },
                                                          true);
            var monitoringData = new List<AttemptStudyFlowMonitoringData>();

            foreach (var profession in professions)
            {
                foreach (var exam in profession.Exams)
                {
                    foreach (var employee in exam.Employees)
                    {
                        // Only the attempts in LastAttempts become rows. A profession, exam or
                        // employee with none adds nothing.
                        foreach (var attempt in employee.LastAttempts)
                        {
                            // With an attempt number, the exam text reads "E1 2.Name". Without one
                            // the divider is a space, giving "E1  Name" with two spaces, because
                            // the format string already has a space before the number.
                            var divider = !String.IsNullOrWhiteSpace(attempt.AttemptNumber) ? '.' : ' ';

                            var examCode = attempt.ExamCode;
                            // A non-blank ShortId is appended in brackets, so "E1" becomes "E1
                            // [S]".
                            if (!String.IsNullOrWhiteSpace(attempt.ShortId))
                                examCode +=  " [" + attempt.ShortId + "]";

                            var professionText = profession.ProfessionName;
                            if (!String.IsNullOrWhiteSpace(profession.ProgramName))
                                professionText += $" ({profession.ProgramName})";
                            // The attempt's own ProgramName, if any, goes in parentheses after the
                            // exam text, just as the profession's ProgramName does for the
                            // profession text.
                            var examText = $"{examCode} {attempt.AttemptNumber}{divider}{attempt.ExamName}";
                            if (!String.IsNullOrWhiteSpace(attempt.ProgramName))
                                examText += $" ({attempt.ProgramName})";

                            var attemptStudyFlowMonitoring = new AttemptStudyFlowMonitoringData
                            {
                                Profession = professionText,
                                Exam = examText,
                                StudyFlow = employee.StudyFlowName,
                                EmployeeFullname = employee.EmployeeFullname,
                                EmployeeGroup = employee.GroupName,
                                Attempt = attempt.AttemptOrdinal,
                                TimeFinish = GetTimeFinish(attempt.AttemptExpirationTimeLimit, attempt.ExpirationTimeAfterExtend)
                            };
                            monitoringData.Add(attemptStudyFlowMonitoring);
                        }
                    }
                }
            }
            return monitoringData;
        }

        /// <summary>
        /// Worked case: with an extended expiration of 10:00 and a 30-minute limit, the result is
        /// 10:30. With no extended expiration the row gets null, and the limit is ignored.
        /// </summary>
        private static DateTime? GetTimeFinish(TimeSpan attemptExpirationTimeLimit, DateTime? expirationTimeAfterExtend)
        {
            //время окончания попытки 
            //если есть time extend, то значит попытка была принудительно завершена,если нет, значит истекло время отведенное на неё или не хватило времени отведённого на экзамен
            //поэтому время окончания попытки равно времени окончания попытки с учётом принудительного продления(если была) плюс время, отведённое на попытку

            if (expirationTimeAfterExtend != null)
            {
                return expirationTimeAfterExtend.Value.Add(attemptExpirationTimeLimit);
            }

            return null;
        }

    }

}
