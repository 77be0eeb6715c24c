using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Programs
{
    /// <summary>
    /// DistributionDocs/Index and Edit: the document the form shows and posts and its subdivisions as
    /// a separated list.
    /// </summary>
    public class DistributionDocsEditViewModel
    {
        public Advert Doc { get; set; }

        public string SubdivisionsList { get; set; }
    }
}
