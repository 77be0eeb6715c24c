namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// A normative document shown by NormativeInfo/NormativeWizard: its sections tree and counts.
    /// </summary>
    public class NormativeEditViewModel
    {
        public int NormativeId { get; set; }

        public int QuestionsCount { get; set; }

        public int ItemsCount { get; set; }

        public object Items { get; set; }
    }
}
