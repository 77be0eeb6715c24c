namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// A training question (CompetitionTest/TrainingQuestion, on BasicQuestionBase.master).
    /// </summary>
    public class CompetitionTrainingQuestionViewModel : BasicCompetitionViewModel
    {
        public int FirstQuestionId { get; set; }
    }
}
