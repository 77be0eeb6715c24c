namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// An access level as its edit form shows it: its name, restrictions and the lists it grants.
    /// </summary>
    public class AccessLevelEditViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool GroupCreationRestricted { get; set; }

        public bool RootGroupDeletionRestricted { get; set; }

        public bool AppointmentCreationRestricted { get; set; }

        public bool CompanyCreationRestricted { get; set; }

        public string ReportList { get; set; }

        public string ProfilesList { get; set; }

        public string CompanyList { get; set; }

        public string CommissionList { get; set; }

        public string StudyFlowList { get; set; }

        public string GroupsString { get; set; }
    }
}
