/*
 * Models the Calvanex.Exam appsettings.json so the 5.4.7 to 5.4.9 policy can read it, set
 * Kestrel.Limits.MaxRequestLineSize and write it back. The nested classes mirror the JSON objects.
 */
namespace Calvanex.UpdatePolicies._5_4_7_to_5_4_9
{
    public class CalvanexExamConfig
    {
        public Logging Logging { get; set; }
        public Kestrel Kestrel { get; set; }
        public string AllowedHosts { get; set; }
        public string URLS { get; set; }
        public ConnectionStrings ConnectionStrings { get; set; }
        public string CourseDirectoryPath { get; set; }
        public string CalvanexEdiPath { get; set; }
        public string CalvanexAatPath { get; set; }
    }

    public class Logging
    {
        public LogLevel LogLevel { get; set; }
    }

    public class LogLevel
    {
        public string Default { get; set; }
    }

    public class ConnectionStrings
    {
        public string DefaultConnection { get; set; }
        public string CalvanexConnection { get; set; }
    }

    public class Kestrel
    {
        /// <summary>
        /// Null when the file lacks a Limits object; the policy creates it before setting the
        /// limit.
        /// </summary>
        public Limits Limits { get; set; }
    }

    public class Limits
    {
        /// <summary>
        /// An int, so an absent limit deserializes as 0 until the policy sets it.
        /// </summary>
        public int MaxRequestLineSize { get; set; }
    }
}
