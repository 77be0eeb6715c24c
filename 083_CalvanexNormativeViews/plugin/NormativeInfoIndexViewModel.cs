namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The catalogue page NormativeInfo/Index: its samples, written into the page script as they are.
    /// </summary>
    public class NormativeInfoIndexViewModel
    {
        public string Selections { get; set; }
    }
}
