using Calvanex.Core.Properties;

namespace Calvanex.Configuration
{
    /// <summary>
    /// Default ports of the program's web server and of a briefing terminal's service, from the
    /// program's settings (CalvanexConfigurationCalvanexServerPort, CalvanexConfigurationTerminalServicePort).
    /// </summary>
    public static class CalvanexServerConfiguration
    {
        public static int DefaultServerPort
        {
            get { return Settings.Default.CalvanexConfigurationCalvanexServerPort; }
        }

        public static int DefaultTerminalServicePort
        {
            get { return Settings.Default.CalvanexConfigurationTerminalServicePort; }
        }
    }
}
