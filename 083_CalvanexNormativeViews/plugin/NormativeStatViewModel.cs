/*
 * Plain holder of four int counts, set by its caller and read by the view; it has no logic.
 */
namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The catalogue statistics of NormativeInfo/NormativeStat.
    /// </summary>
    public class NormativeStatViewModel
    {
        public int NumberNormative { get; set; }

        public int TotalNumberQuestion { get; set; }

        public int NumberSelectionGenerated { get; set; }

        public int TotalNumberQuestionInSelection { get; set; }
    }
}
