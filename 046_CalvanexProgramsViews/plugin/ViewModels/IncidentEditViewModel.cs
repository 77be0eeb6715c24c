using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// Incidents/Index and Edit: the incident the form shows and posts, its subdivisions as a
    /// separated list and the separator the scripts split it by.
    /// </summary>
    public class IncidentEditViewModel
    {
        public Advert Incident { get; set; }

        public string SubdivisionsList { get; set; }

        public string SubdivisionSeparator { get; set; }
    }
}
