/*
 * One selectable course: its id, name and link, plus the IsIspringScorm and IsResponsive flags for
 * how it is shown.
 */
namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// A briefing's course in View/Select.
    /// </summary>
    public class BriefingViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Link { get; set; }

        public bool IsIspringScorm { get; set; }

        public bool IsResponsive { get; set; }
    }
}
