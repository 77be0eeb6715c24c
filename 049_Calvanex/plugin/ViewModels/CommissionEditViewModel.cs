using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// The commission whose name Commission/EditCommission edits.
    /// </summary>
    public class CommissionEditViewModel
    {
        public Commission Commission { get; set; }
    }
}
