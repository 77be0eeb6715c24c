namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The topic whose questions ManageDataSet/TopicQuestionsTable lists.
    /// </summary>
    public class GetTopicQuestionsViewModel
    {
        public int TopicId { get; set; }
    }
}
