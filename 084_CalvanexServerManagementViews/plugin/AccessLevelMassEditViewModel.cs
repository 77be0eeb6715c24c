namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The restrictions and lists set on several access levels at once.
    /// </summary>
    public class AccessLevelMassEditViewModel
    {
        public bool GroupCreationRestricted { get; set; }

        public bool RootGroupDeletionRestricted { get; set; }

        public bool AppointmentCreationRestricted { get; set; }

        public bool CompanyCreationRestricted { get; set; }

        public string ReportList { get; set; }

        public string ProfilesList { get; set; }

        public string CompaniesList { get; set; }

        public string StudyFlowList { get; set; }
    }
}
