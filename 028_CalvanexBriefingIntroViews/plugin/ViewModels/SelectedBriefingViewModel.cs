/*
 * Carries one chosen briefing to the view: employee, login and briefing ids, the course link or
 * AlternativeCourceName, when it began, and display switches that share their names with
 * BriefingIntroSettings and BriefingViewModel.
 */
using System;

namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// View/Index: the briefing the employee passes and how its course is shown.
    /// </summary>
    public class SelectedBriefingViewModel
    {
        public int EmployeeId { get; set; }

        public int LoginId { get; set; }

        public int BriefingId { get; set; }

        public string BriefingLink { get; set; }

        public string AlternativeCourceName { get; set; }

        public DateTime BriefingBeginDate { get; set; }

        public bool DisableCamera { get; set; }

        public bool IsIspringScorm { get; set; }

        public bool IsResponsive { get; set; }

        public string EmulationOfIe { get; set; }

        public bool DisplayBriefingPassedButton { get; set; }
    }
}
