/*
 * Exposes the strings of the Templates resource as static properties. Each one looks up its own
 * key through a single ResourceManager, created lazily, in the shared Culture.
 */
using System.Globalization;
using System.Resources;

namespace Calvanex.I18N.Calvanex
{
    /// <summary>
    /// Resource strings of Templates.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class Templates
    {
        private static ResourceManager resourceMan;

        internal Templates()
        {
        }

        /// <summary>
        /// Built on the first read and reused after that; the base name must match the embedded
        /// Templates resource of this assembly.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.I18N.Calvanex.Templates", typeof(Templates).Assembly));

        /// <summary>
        /// While this is null, GetString falls back to the current thread's UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each of these returns null when its key is not in the resource.
        /// </summary>
        public static string Add => ResourceManager.GetString("Add", Culture);

        public static string ConfirmDelete => ResourceManager.GetString("ConfirmDelete", Culture);

        public static string Delete => ResourceManager.GetString("Delete", Culture);

        public static string Download => ResourceManager.GetString("Download", Culture);

        public static string Generate => ResourceManager.GetString("Generate", Culture);

        public static string Header => ResourceManager.GetString("Header", Culture);

        public static string Upload => ResourceManager.GetString("Upload", Culture);

        public static string UploadTitle => ResourceManager.GetString("UploadTitle", Culture);
    }
}
