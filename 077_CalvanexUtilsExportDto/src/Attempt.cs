/*
 * Holds one test attempt for XML export. It records the attempt's kind, start and finish times,
 * finished and passed flags, and the employee, course, ticket and settings it used. It also
 * carries per-question results and per-topic preparation results.
 */
namespace Calvanex.Utils.Export.Dto
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Members start at 1, so the default value 0 has no name. XmlSerializer writes an enum by its
    /// member name, so set AttemptType before serializing, and note that renaming a member changes
    /// the exported text.
    /// </summary>
    public enum AttemptType
    {
        Exam = 1,

        TrainingExam = 2,

        ExpressTestOnTopic = 3,

        ExpressTestOnCourse = 4
    }

    [XmlType(IncludeInSchema = true, Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x/types")]
    [XmlRoot(Namespace = "http://schemas.rendarel.ru/calvanex/export/v3x")]
    public class Attempt
    {
        /// <summary>
        /// Both lists start empty, so callers can add to them without a null check. An empty list
        /// is written as an empty element rather than left out.
        /// </summary>
        public Attempt()
        {
            this.Answers = new List<AttemptTask>();
            this.PrepareResults = new List<PrepareTopicResult>();
        }

        public int Id { get; set; }

        public List<AttemptTask> Answers { get; set; }

        public bool Finished { get; set; }

        public bool Passed { get; set; }

        public AttemptType AttemptType { get; set; }
        
        public DateTime StartTime { get; set; }

        public DateTime FinishTime { get; set; }

        public Guid EmployeeId { get; set; }

        public CourseIdentifier CourseId { get; set; }

        public Ticket Ticket { get; set; }

        public string ExamResponsibleFullName { get; set; }

        public Settings Settings { get; set; }

        public string LoginType { get; set; }

        public List<PrepareTopicResult> PrepareResults { get; set; }
    }
}
