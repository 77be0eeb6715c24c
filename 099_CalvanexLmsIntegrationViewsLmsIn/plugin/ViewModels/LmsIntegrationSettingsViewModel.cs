namespace Calvanex.LmsIntegration.ViewModels
{
    /// <summary>
    /// The SCORM version the LMS integration works with (its versions are named by no file here).
    /// </summary>
    public enum ScormVersion
    {
    }

    /// <summary>
    /// LmsIntegrationSettings/Index: the group of the integration's new employees, the start page and
    /// exam status switches, the redirect address, the names of the LMS fields that carry the employee's
    /// data, and the SCORM version.
    /// </summary>
    public class LmsIntegrationSettingsViewModel
    {
        public int GroupId { get; set; }

        public bool DisableIndexPage { get; set; }

        public bool SetExamStartStatus { get; set; }

        public string RedirectUrl { get; set; }

        public string Login { get; set; }

        public string PersonnelNumber { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string Organization { get; set; }

        public string Position { get; set; }

        public ScormVersion ScormVersion { get; set; }
    }
}
