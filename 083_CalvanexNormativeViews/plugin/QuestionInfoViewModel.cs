namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// A question and its answers, shown by the QuestionInfo panels of NormativeInfo and ManageDataSet.
    /// </summary>
    public class QuestionInfoViewModel
    {
        public string Question { get; set; }

        public object TableData { get; set; }
    }
}
