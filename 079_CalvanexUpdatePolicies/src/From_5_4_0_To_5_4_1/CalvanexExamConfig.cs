/*
 * Mirrors the JSON layout of the exam service's appsettings.json so the update policy can read it,
 * fill a missing path and write it back; keys this class does not model are not carried over on
 * that rewrite.
 */
namespace Calvanex.UpdatePolicies.From_5_4_0_To_5_4_1
{
    public class CalvanexExamConfig
    {
        public Logging Logging { get; set; }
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
}
