namespace Calvanex.Models
{
    /// <summary>The model of the Layout's version footer.</summary>
    public class FooterViewModel
    {
        public string ProgrammVersion { get; set; }
    }
}
