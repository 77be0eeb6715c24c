namespace Calvanex.Configuration
{
    /// <summary>
    /// The node's LMS appearance in the Setting table (Config.Get/Set): the custom CSS of pages
    /// shown inside an LMS, under the key the Exam service reads it by too.
    /// </summary>
    [SettingsContainer]
    public class LmsConfiguration
    {
        [ConfigKey("calvanex/lms-config/lms-css")]
        public string LmsCss { get; set; }
    }
}
