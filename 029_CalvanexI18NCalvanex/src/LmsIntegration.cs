/*
 * Exposes the LmsIntegration resource strings as static properties, each looked up by its key
 * through one shared ResourceManager and the optional Culture override.
 */
using System.Globalization;
using System.Resources;

namespace Calvanex.I18N.Calvanex
{
    /// <summary>
    /// Resource strings of LmsIntegration.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class LmsIntegration
    {
        private static ResourceManager resourceMan;

        internal LmsIntegration()
        {
        }

        /// <summary>
        /// Created on first access and cached in resourceMan; resources are read from this type's
        /// own assembly under this base name.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.I18N.Calvanex.LmsIntegration", typeof(LmsIntegration).Assembly));

        /// <summary>
        /// When left null, lookups follow the current UI culture; setting it changes the result of
        /// every property below.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string ExportDebugPackage => ResourceManager.GetString("ExportDebugPackage", Culture);

        public static string Extract => ResourceManager.GetString("Extract", Culture);

        public static string LmsSettings => ResourceManager.GetString("LmsSettings", Culture);

        public static string LmsSettingsScormApiMappings => ResourceManager.GetString("LmsSettingsScormApiMappings", Culture);

        public static string ProfileExtractInScormFormat => ResourceManager.GetString("ProfileExtractInScormFormat", Culture);

        public static string SettingsSaved => ResourceManager.GetString("SettingsSaved", Culture);
    }
}
