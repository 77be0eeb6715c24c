/*
 * Exposes the Advert resource strings as static properties, each read through one shared, lazily
 * created ResourceManager using the culture held in Culture.
 */
using System.Globalization;
using System.Resources;

namespace Calvanex.AdvertsSchedule.I18N
{
    /// <summary>
    /// Resource strings of Advert.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class Advert
    {
        private static ResourceManager resourceMan;

        internal Advert()
        {
        }

        /// <summary>
        /// Built on first access and cached in resourceMan, so later reads reuse the same instance.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.AdvertsSchedule.I18N.Advert", typeof(Advert).Assembly));

        /// <summary>
        /// While null, lookups fall back to the current UI culture; setting it changes what every
        /// property below returns.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each read queries the resources anew; a key absent from every culture yields null.
        /// </summary>
        public static string AdvertName => ResourceManager.GetString("AdvertName", Culture);

        public static string AdvertType => ResourceManager.GetString("AdvertType", Culture);

        public static string NotPassedYetWorkersCount => ResourceManager.GetString("NotPassedYetWorkersCount", Culture);

        public static string PassUntil => ResourceManager.GetString("PassUntil", Culture);
    }
}
