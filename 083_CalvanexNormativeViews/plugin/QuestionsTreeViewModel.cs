namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The documents tree of a topic's questions (ManageDataSet/TopicQuestionsTree).
    /// </summary>
    public class QuestionsTreeViewModel
    {
        public int TopicId { get; set; }

        public object Items { get; set; }
    }
}
