using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Groups.ViewModels
{
    /// <summary>
    /// The form of Group/Edit and Group/EditGroup: the group, its profiles as text, its exam settings
    /// and parent group, and the choices the form offers.
    /// </summary>
    public class GroupEditViewModel
    {
        public Group Group { get; set; }

        public string ProfilesList { get; set; }

        public int ExamSettingsId { get; set; }

        public IEnumerable<SelectListItem> AllExamSettings { get; set; }

        public bool CanEditVerifiedEmployees { get; set; }

        public int? ParentGroupId { get; set; }
    }
}
