namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The excerpt's topic whose questions ManageDataSet/TopicQuestionsContentContainer shows.
    /// </summary>
    public class GetTopicQuestionsContentContainerViewModel
    {
        public int TopicId { get; set; }

        public string TopicName { get; set; }

        public string ExcerptName { get; set; }
    }
}
