using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// A commissioner of a commission (Commission/EditCommissioner).
    /// </summary>
    public class CommissionerViewModel
    {
        public int CommissionId { get; set; }

        public Commissioner Commissioner { get; set; }
    }
}
