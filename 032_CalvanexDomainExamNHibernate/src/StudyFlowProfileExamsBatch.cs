/*
 * Holds the data for one batch of study-flow exams: SMTP settings, an optional date window, exam
 * duration, employee counts, a responsible email, unassigned profiles, messages about employees
 * not added, a node URL and the flattened exam results. It has settable properties only and no
 * logic.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Rendarel.Notifications.Email.Contracts;


namespace Calvanex.Domain.Exam.NHibernate
{
    public class StudyFlowProfileExamsBatch
    {
        public EmailNotificationSmtpSettings SmtpSettings { get; set; }

        /// <summary>
        /// Both ends of the date window are nullable, so either may be absent.
        /// </summary>
        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public Int32 DurationOfExam { get; set; }

        public DateTime Timestamp { get; set; }

        public Int32 StudyFlowEmployeesCount { get; set; }
        public string ResponsibleEmail { get; set; }
        public IReadOnlyList<UnassignedProfile> UnassignedProfiles { get; set; }
        public IReadOnlyList<string> UnaddedEmployeesMessages { get; set; }

        public Int32 UnaddedEmployeesCount { get; set; }

        public string NodeUrl { get; set; }

        public ICollection<MonitoringFlattenedProfileResult> Exams { get; set; }
    }
}
