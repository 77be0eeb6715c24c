namespace Calvanex.Profile.ViewModels
{
    /// <summary>
    /// The training profiles page and its add-profile form: the profiles and the lists its tabs choose
    /// from (serialized for the page's script), and which of its parts are shown.
    /// </summary>
    public class ManageProfileViewModel
    {
        public int ProfileId { get; set; }

        public Calvanex.Domain.LearningCenter.Entities.Profile Profile { get; set; }

        public bool ExcludeForValritia { get; set; }

        public bool CreateCompaniesEnabled { get; set; }

        public bool AllowViewCourses { get; set; }

        public bool IsDefaultNode { get; set; }

        public bool AllowProctoring { get; set; }

        public string Profiles { get; set; }

        public string ExamAreasWithMaterialIds { get; set; }

        public string AllCompanies { get; set; }

        public string AllTags { get; set; }

        public string AllExamAreas { get; set; }

        public string AllAdditionalEvents { get; set; }
    }
}
