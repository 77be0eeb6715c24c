/*
 * Exposes the Schedule resource strings as static properties. Each getter asks one shared
 * ResourceManager, built on first use, for its key under Culture; a null Culture lets the manager
 * fall back to the current UI culture.
 */
using System.Globalization;
using System.Resources;

namespace Calvanex.BriefingsSchedule.I18N
{
    /// <summary>
    /// Resource strings of Schedule.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class Schedule
    {
        private static ResourceManager resourceMan;

        internal Schedule()
        {
        }

        /// <summary>
        /// The base name must match the embedded resource's name, the namespace plus Schedule, or
        /// every lookup fails.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.BriefingsSchedule.I18N.Schedule", typeof(Schedule).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string BriefingName => ResourceManager.GetString("BriefingName", Culture);

        public static string BriefingType => ResourceManager.GetString("BriefingType", Culture);

        public static string LastPassed => ResourceManager.GetString("LastPassed", Culture);

        public static string NextBriefing => ResourceManager.GetString("NextBriefing", Culture);
    }
}
