/*
 * Switches for the briefing intro: briefing allowed, keyboard always shown, passed button shown,
 * camera disabled, plus an EmulationOfIe string.
 */
namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// The briefing intro's common settings (BriefingIntroSettings/Index).
    /// </summary>
    public class BriefingIntroSettings
    {
        public bool AllowBriefing { get; set; }

        public bool AlwaysShowKeyboard { get; set; }

        public bool DisplayBriefingPassedButton { get; set; }

        public bool DisableCamera { get; set; }

        public string EmulationOfIe { get; set; }
    }
}
