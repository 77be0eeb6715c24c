/*
 * Exposes the Instructor resource strings as static properties. The manager for
 * Calvanex.Instructors.I18N.Instructor is made on first read and cached, and each property looks
 * up its own name under Culture, or under the thread's UI culture when Culture is null.
 */
using System.Globalization;
using System.Resources;

namespace Calvanex.Instructors.I18N
{
    /// <summary>
    /// Resource strings of Instructor.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class Instructor
    {
        private static ResourceManager resourceMan;

        internal Instructor()
        {
        }

        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.Instructors.I18N.Instructor", typeof(Instructor).Assembly));

        /// <summary>
        /// Static, so one value serves all callers.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Returns null if the resources hold no Add entry for any culture in the fallback chain.
        /// </summary>
        public static string Add => ResourceManager.GetString("Add", Culture);

        public static string Confirm => ResourceManager.GetString("Confirm", Culture);

        public static string DialogTitleCreateInstructor => ResourceManager.GetString("DialogTitleCreateInstructor", Culture);

        public static string Edit => ResourceManager.GetString("Edit", Culture);

        public static string FIO => ResourceManager.GetString("FIO", Culture);

        public static string Instructors => ResourceManager.GetString("Instructors", Culture);

        public static string Profession => ResourceManager.GetString("Profession", Culture);

        public static string SubdivisionsList => ResourceManager.GetString("SubdivisionsList", Culture);
    }
}
