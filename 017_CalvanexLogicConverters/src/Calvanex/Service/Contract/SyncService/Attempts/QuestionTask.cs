using System;

namespace Calvanex.Service.Contract.SyncService.Attempts
{
    /// <summary>
    /// One question of an attempt and the answer given to it.
    /// </summary>
    public class QuestionTask
    {
        public Question Question { get; set; }
        public bool IsAnswered { get; set; }
        public bool IsCorrect { get; set; }
        public int Order { get; set; }
        public string AnswerText { get; set; }
        public int[] GivenAnswerNumbers { get; set; }
        public DateTime? AsnwerTimestamp { get; set; }
    }
}
