using System;

namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// Auth/User: the registration of a new user and the permissions of its fields.
    /// </summary>
    public class CreateUserViewModel
    {
        public string FullName { get; set; }

        public DateTime? BirthDate { get; set; }

        public string CompanyName { get; set; }

        public string SubdivisionName { get; set; }

        public string PlacementName { get; set; }

        public string AppointmentName { get; set; }

        public string Number { get; set; }

        public DateTime? HireDate { get; set; }

        public bool AlwaysShowKeyboard { get; set; }

        public BriefingIntroFieldsSettings FieldsSettingsModel { get; set; }
    }
}
