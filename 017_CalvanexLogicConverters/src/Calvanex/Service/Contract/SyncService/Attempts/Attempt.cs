using System;
using System.Collections.Generic;

namespace Calvanex.Service.Contract.SyncService.Attempts
{
    /// <summary>
    /// A finished exam attempt as sent between sites (/api sync/attempts). Members are named as in
    /// ExamAttemptSchema where AutoMapper copies them by name.
    /// </summary>
    public class Attempt
    {
        public Attempt()
        {
            Tasks = new List<QuestionTask>();
        }

        public Guid Id { get; set; }
        public bool IsFinished { get; set; }
        public bool IsPassed { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public int? MistakesCount { get; set; }

        public bool AllowNavigateQuestions { get; set; }
        public int LoginType { get; set; }
        public int RegistrationType { get; set; }
        public bool ShuffleAnswers { get; set; }
        public int? TimeLimit { get; set; }
        public int TimeMode { get; set; }

        public Course Course { get; set; }
        public Employee Employee { get; set; }
        public Group Group { get; set; }
        public Ticket Ticket { get; set; }
        public string ExamResponsible { get; set; }
        public List<QuestionTask> Tasks { get; set; }
    }
}
