using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Profile.ViewModels
{
    /// <summary>
    /// The form of AdditionalEvent/Edit: the additional event being added or renamed.
    /// </summary>
    public class AdditionalEventEditViewModel
    {
        public AdditionalEvent AdditionalEvent { get; set; }
    }
}
