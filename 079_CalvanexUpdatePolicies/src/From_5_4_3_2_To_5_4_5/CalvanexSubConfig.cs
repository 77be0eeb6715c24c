namespace Calvanex.UpdatePolicies.From_5_4_3_2_To_5_4_5
{
    /// <summary>
    /// Only these keys survive the 5.4.5 rewrite of the CalvanexSub config. Each policy namespace
    /// declares its own Logging and ConnectionStrings types, so the steps share no types.
    /// </summary>
    public class CalvanexSubConfig
    {
        /// <summary>
        /// Null when the file has no Logging object; the policy checks both this and LogLevel
        /// before setting Default.
        /// </summary>
        public Logging Logging { get; set; }
        public string AllowedHosts { get; set; }
        public string URLS { get; set; }
        public ConnectionStrings ConnectionStrings { get; set; }
        public string RSAPublicKeyPath { get; set; }
        public int InternetRequestTimeout { get; set; }
        public string CatalogDownloadUrl { get; set; }
        public string CoursesDownloadRequestUrl { get; set; }
        public string CoursesDownloadUrl { get; set; }
        public string DownloadsDirPath { get; set; }
        public string CatalogDirPath { get; set; }
        public string CoursesGenerationOutDirectory { get; set; }
        public string CalvanexEdiPath { get; set; }
        public string CcatPath { get; set; }
        public string JALNOTIXPath { get; set; }
        public string ProxyAddress { get; set; }
        public bool BypassProxyOnLocal { get; set; }
        public string ProxyLogin { get; set; }
        public string ProxyPassword { get; set; }
    }

    public class ConnectionStrings
    {
        /// <summary>
        /// Both connection strings are read and written back as plain text, unchanged by the
        /// policy.
        /// </summary>
        public string DefaultConnection { get; set; }
        public string CalvanexConnection { get; set; }
    }

    public class Logging
    {
        public LogLevel LogLevel { get; set; }
    }

    public class LogLevel
    {
        public string Default { get; set; }
    }
}
