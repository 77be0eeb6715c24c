using System;

namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// View/Confirm: the passed briefing the employee confirms, with the photo taken as evidence.
    /// </summary>
    public class ConfirmViewModel
    {
        public int EmployeeId { get; set; }

        public int LoginId { get; set; }

        public int BriefingId { get; set; }

        public string BriefingLink { get; set; }

        public string AlternativeCourceName { get; set; }

        public DateTime BriefingBeginDate { get; set; }

        public bool DisableCamera { get; set; }

        public string Evidence { get; set; }

        public bool IsLearnt { get; set; }
    }
}
