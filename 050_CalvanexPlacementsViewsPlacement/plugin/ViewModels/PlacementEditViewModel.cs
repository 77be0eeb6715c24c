using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Placements.ViewModels
{
    /// <summary>
    /// The model of Placement/Edit, the placement form that Placement/Index renders empty.
    /// </summary>
    public class PlacementEditViewModel
    {
        public Placement Placement { get; set; }
    }
}
