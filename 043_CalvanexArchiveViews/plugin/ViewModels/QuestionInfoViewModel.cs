namespace Calvanex.Archive.ViewModels
{
    /// <summary>
    /// One question of an attempt: its text, its main image and the table of its answers.
    /// </summary>
    public class QuestionInfoViewModel
    {
        public string Question { get; set; }

        public string QuestionMainImg { get; set; }

        public bool IsQuestionnaire { get; set; }

        public object TableData { get; set; }
    }
}
