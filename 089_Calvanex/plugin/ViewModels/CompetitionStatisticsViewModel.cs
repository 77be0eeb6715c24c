using System;

namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// A participant's progress shown by BasicQuestionBase.master: the question, the place, the
    /// errors and the time left.
    /// </summary>
    public class CompetitionStatisticsViewModel
    {
        public int CurrentQuestionNumber { get; set; }

        public int TotalQuestions { get; set; }

        public int TablePlace { get; set; }

        public int IncorrectAnswers { get; set; }

        public TimeSpan TimeLeft { get; set; }
    }
}
