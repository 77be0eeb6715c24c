using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.CoursesManager.ViewModels
{
    /// <summary>
    /// The test category form of TestTemplateCategory/Edit: the category and its parent's name.
    /// </summary>
    public class TestTemplateCategoryViewModel
    {
        public UserMaterialCategory Category { get; set; }

        public string ParentName { get; set; }
    }
}
