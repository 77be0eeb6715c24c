namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// BriefingIntroSettings/Index: the common settings, the user fields' permissions and the message
    /// shown after saving.
    /// </summary>
    public class SettingsViewModel
    {
        public BriefingIntroSettings Data { get; set; }

        public BriefingIntroFieldsSettings FieldsSettingsModel { get; set; }

        public string Message { get; set; }
    }
}
