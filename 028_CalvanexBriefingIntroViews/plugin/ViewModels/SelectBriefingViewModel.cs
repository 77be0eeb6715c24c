using System.Collections.Generic;

namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// View/Select and View/PutASign: the briefings the employee may pass.
    /// </summary>
    public class SelectBriefingViewModel
    {
        public int EmployeeId { get; set; }

        public int LoginId { get; set; }

        public bool RedirectIfNo { get; set; }

        public bool AutoSelectIfSingle { get; set; }

        public IList<BriefingViewModel> Courses { get; set; }
    }
}
