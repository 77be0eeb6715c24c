using Calvanex.Core.Properties;

namespace Calvanex.Core
{
    /// <summary>
    /// The learning cloud a study flow sends its employees to when the flow names no address of
    /// its own (setting CalvanexCoreCloudInformationDefaultUrl).
    /// </summary>
    public static class CloudInformation
    {
        public static string DefaultUrl
        {
            get { return Settings.Default.CalvanexCoreCloudInformationDefaultUrl; }
        }
    }
}
