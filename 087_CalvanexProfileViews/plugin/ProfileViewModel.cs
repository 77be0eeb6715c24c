namespace Calvanex.Profile.ViewModels
{
    /// <summary>
    /// The profile edit form of ManageProfile/Edit: which of its parts are shown.
    /// </summary>
    public class ProfileViewModel
    {
        public bool CreateCompaniesEnabled { get; set; }

        public bool AllowViewCourses { get; set; }
    }
}
