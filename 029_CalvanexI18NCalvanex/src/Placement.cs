/*
 * Serves the Placement resource strings as static properties. Each property looks up its own key
 * through one lazily created ResourceManager, passing Culture, so setting Culture changes every
 * later lookup.
 */
using System.Globalization;
using System.Resources;

namespace Calvanex.I18N.Calvanex
{
    /// <summary>
    /// Resource strings of Placement.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class Placement
    {
        private static ResourceManager resourceMan;

        internal Placement()
        {
        }

        /// <summary>
        /// Built on first use and then reused; the base name has to match the embedded resource
        /// name, or lookups fail.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.I18N.Calvanex.Placement", typeof(Placement).Assembly));

        /// <summary>
        /// While this is null, ResourceManager falls back to the thread's current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null when no culture in the fallback chain has the key.
        /// </summary>
        public static string Add => ResourceManager.GetString("Add", Culture);

        public static string Clear => ResourceManager.GetString("Clear", Culture);

        public static string ConfirmDelete => ResourceManager.GetString("ConfirmDelete", Culture);

        public static string Create => ResourceManager.GetString("Create", Culture);

        public static string Edit => ResourceManager.GetString("Edit", Culture);

        public static string FilterParams => ResourceManager.GetString("FilterParams", Culture);

        public static string PlacementSuccessfullyDeleted => ResourceManager.GetString("PlacementSuccessfullyDeleted", Culture);

        public static string Placements => ResourceManager.GetString("Placements", Culture);

        public static string Search => ResourceManager.GetString("Search", Culture);
    }
}
