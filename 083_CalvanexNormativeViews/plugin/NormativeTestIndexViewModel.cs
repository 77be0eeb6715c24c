namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// What NormativeTest/Index lets the user do: generate, remove and export normative tests.
    /// </summary>
    public class NormativeTestIndexViewModel
    {
        public bool AllowGenerateNormativeTests { get; set; }

        public bool AllowRemoveNormativeTests { get; set; }

        public bool AllowExportCatalogueButton { get; set; }

        public bool ExcludeForOlimpoks { get; set; }
    }
}
