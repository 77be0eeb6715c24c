namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// A competition question (CompetitionTest/Question, on BasicQuestionBase.master).
    /// </summary>
    public class CompetitionTestQuestionViewModel : BasicCompetitionViewModel
    {
    }
}
