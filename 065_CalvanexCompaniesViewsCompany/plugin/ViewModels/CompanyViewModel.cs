namespace Calvanex.Companies.ViewModels
{
    /// <summary>
    /// The fields of a company in the Company/Edit form.
    /// </summary>
    public class CompanyViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string INN { get; set; }

        public string Address { get; set; }

        public string RosMinTrudApiKey { get; set; }

        public string Description { get; set; }
    }
}
