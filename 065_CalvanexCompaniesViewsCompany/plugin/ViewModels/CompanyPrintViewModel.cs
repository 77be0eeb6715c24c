namespace Calvanex.Companies.ViewModels
{
    /// <summary>
    /// Company/Print: the companies as a JavaScript object (a rows array of Name, INN, ProfilesList
    /// and Address), written into the page as it stands.
    /// </summary>
    public class CompanyPrintViewModel
    {
        public string Companies { get; set; }
    }
}
