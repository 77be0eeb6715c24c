using System.Configuration;

namespace Calvanex.Briefing.Configuration
{
    /// <summary>
    /// Read-only access to a settings class of the module: values from the program's XML
    /// configuration (applicationSettings), defaults from the settings class.
    /// </summary>
    public class ReadonlyXmlConfigWrapper<TSettings> where TSettings : ApplicationSettingsBase, new()
    {
        private readonly TSettings _settings = new TSettings();

        public TSettings Settings
        {
            get { return _settings; }
        }
    }
}
