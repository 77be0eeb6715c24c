namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The form of NormativeInfo/CreateTopicDialog: a new or chosen sample and the new topic's name.
    /// </summary>
    public class NormativeInfoCreateSelectionAndTopic
    {
        public int? SelectionId { get; set; }

        public string SelectionName { get; set; }

        public string TopicName { get; set; }
    }
}
