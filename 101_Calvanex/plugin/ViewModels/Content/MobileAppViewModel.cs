using System;

namespace Calvanex.Prepare.ViewModels.Content
{
    /// <summary>
    /// The model of the mobile app pages and their master page: the employee and the course branch
    /// they open.
    /// </summary>
    public class MobileAppViewModel
    {
        public Guid ConcreteEmployeeId { get; set; }

        public int MaterialBranchId { get; set; }

        public bool IsTraining { get; set; }
    }
}
