using Calvanex.Models;

namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// The permissions of the user fields the briefing intro's registration asks for.
    /// </summary>
    public class BriefingIntroFieldsSettings
    {
        public Property Company { get; set; }

        public Property Subdivision { get; set; }

        public Property Placement { get; set; }

        public Property Appointment { get; set; }

        public Property Number { get; set; }

        public Property HireDate { get; set; }
    }
}
