/*
 * Gives typed access to the Statistics resource strings. ResourceManager is built on first use for
 * the Calvanex.Analytics.I18N.Statistics resources in this assembly, and each string property asks
 * it for the key of the same name in Culture. When Culture is null the lookup follows the thread's
 * current UI culture, and a key the resources lack comes back as null.
 */
using System.Globalization;
using System.Resources;

namespace Calvanex.Analytics.I18N
{
    /// <summary>
    /// Resource strings of Statistics.resx beside it, looked up for the current UI culture.
    /// </summary>
    public class Statistics
    {
        /// <summary>
        /// Cached after the first read of ResourceManager.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Internal, so code outside the assembly cannot make instances, and all members are
        /// static.
        /// </summary>
        internal Statistics()
        {
        }

        /// <summary>
        /// The ?? builds the manager only while the field is still null and stores it, so later
        /// reads reuse the same instance.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Calvanex.Analytics.I18N.Statistics", typeof(Statistics).Assembly));

        /// <summary>
        /// Shared by every property of the class, so setting it switches all lookups for every
        /// thread until it is set again.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property below does a new lookup on every access, so a change of Culture or UI
        /// culture shows on the next read.
        /// </summary>
        public static string All => ResourceManager.GetString("All", Culture);

        public static string AttemptCount => ResourceManager.GetString("AttemptCount", Culture);

        public static string AverageAttemptCount => ResourceManager.GetString("AverageAttemptCount", Culture);

        public static string BriefingName => ResourceManager.GetString("BriefingName", Culture);

        public static string BriefingType => ResourceManager.GetString("BriefingType", Culture);

        public static string Clear => ResourceManager.GetString("Clear", Culture);

        public static string ContainsInBriefings => ResourceManager.GetString("ContainsInBriefings", Culture);

        public static string ContainsInInstructions => ResourceManager.GetString("ContainsInInstructions", Culture);

        public static string Date => ResourceManager.GetString("Date", Culture);

        public static string DateFilter => ResourceManager.GetString("DateFilter", Culture);

        /// <summary>
        /// ResourceManager compares keys case-sensitively by default, so DownloadCSV must match the
        /// resx name exactly.
        /// </summary>
        public static string DownloadCSV => ResourceManager.GetString("DownloadCSV", Culture);

        public static string Evidence => ResourceManager.GetString("Evidence", Culture);

        public static string Filter => ResourceManager.GetString("Filter", Culture);

        public static string Hide => ResourceManager.GetString("Hide", Culture);

        public static string MistakesCount => ResourceManager.GetString("MistakesCount", Culture);

        public static string PassedBriefings => ResourceManager.GetString("PassedBriefings", Culture);

        public static string PassedCount => ResourceManager.GetString("PassedCount", Culture);

        public static string PreshiftBriefing => ResourceManager.GetString("PreshiftBriefing", Culture);

        public static string Profession => ResourceManager.GetString("Profession", Culture);

        public static string Question => ResourceManager.GetString("Question", Culture);

        public static string QuestionName => ResourceManager.GetString("QuestionName", Culture);

        public static string QuestionStatistics => ResourceManager.GetString("QuestionStatistics", Culture);

        public static string Rating => ResourceManager.GetString("Rating", Culture);

        public static string Show => ResourceManager.GetString("Show", Culture);

        public static string Subdivision => ResourceManager.GetString("Subdivision", Culture);

        public static string Submit => ResourceManager.GetString("Submit", Culture);

        /// <summary>
        /// Top and Top10WrongAnsweredQuestions are separate keys, so changing one text leaves the
        /// other as it is.
        /// </summary>
        public static string Top => ResourceManager.GetString("Top", Culture);

        public static string Top10WrongAnsweredQuestions => ResourceManager.GetString("Top10WrongAnsweredQuestions", Culture);

        public static string TotalAttemptsCount => ResourceManager.GetString("TotalAttemptsCount", Culture);

        public static string TotalMistakesCount => ResourceManager.GetString("TotalMistakesCount", Culture);

        public static string WorkShift => ResourceManager.GetString("WorkShift", Culture);

        public static string Worker => ResourceManager.GetString("Worker", Culture);

        public static string WorkersStatistics => ResourceManager.GetString("WorkersStatistics", Culture);

        public static string WorkplaceBriefing => ResourceManager.GetString("WorkplaceBriefing", Culture);
    }
}
