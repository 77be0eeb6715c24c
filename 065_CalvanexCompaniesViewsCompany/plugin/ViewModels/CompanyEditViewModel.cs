using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Companies.ViewModels
{
    /// <summary>
    /// Company/Edit: the company the form shows and posts, and its profiles joined with '#'.
    /// </summary>
    public class CompanyEditViewModel
    {
        public Company Company { get; set; }

        public string ProfilesList { get; set; }
    }
}
