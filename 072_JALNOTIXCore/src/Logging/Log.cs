/*
 * Creates log4net loggers that each write to their own daily-rolling UTF-8 file in the platform
 * logs folder. The static constructor also sets up a console-backed "utils" parent logger once.
 * File and console layouts share one pattern, chosen from settings to include or omit the
 * ClientIpAddress thread property, and stamp each event with a fresh GUID. Enabled switches the
 * whole default repository on or off, and TryLogOperation writes a setting-gated line about
 * repository operations.
 */
using System;
using System.IO;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Layout;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Properties;
using log4net.Repository.Hierarchy;

namespace JALNOTIX.Core.Logging {
    public static class Log {
        private static string _logsDirectory;
        private const string _utilityLoggerName = "utils";
        private static readonly string _defaultLogLevel;
        private static readonly string _pattern;
        /// <summary>
        /// The path is cached only when the executing module yields a path provider; otherwise the
        /// default logs path is recomputed on each read. The directory is created when missing, so
        /// callers can build file names under it directly.
        /// </summary>
        private static string LogsDirectory {
            get {
                if(_logsDirectory != null)
                    return _logsDirectory;
                var pathProvider = PlatformPaths.OfExecutingModule();
                var logsDirName = pathProvider != null ? pathProvider.Logs : PlatformPaths.Default.Logs;
                if(pathProvider != null)
                    _logsDirectory = logsDirName;
                if(!Directory.Exists(logsDirName))
                    Directory.CreateDirectory(logsDirName);
                return logsDirName;
            }
        }
        public static string DefaultLogLevel
        {
            get { return _defaultLogLevel; }
        }
        /// <summary>
        /// Settings are read before ConfigureRootLoggers because both the level and the pattern it
        /// uses are set here.
        /// </summary>
        static Log() {
            _defaultLogLevel = Settings.Default.JALNOTIXCoreLoggingLogDefaultLevel;
            _pattern = Settings.Default.IsClientIpInclusionIntoLogAllowed ? "%date [%unique-identity] [%thread] %level %logger ip:(%property{ClientIpAddress}) - %message%newline" : "%date [%unique-identity] [%thread] %level %logger - %message%newline";
            ConfigureRootLoggers();
        }

        private static void ConfigureRootLoggers() {
            var layout = new PatternLayout(_pattern);
            // Registers the %unique-identity token so each logged event gets a new GUID from
            // NewGuidPatternConverter.
            layout.AddConverter("unique-identity", typeof(NewGuidPatternConverter));
            layout.ActivateOptions();
            var appender = new ConsoleAppender { Layout = layout };
            appender.ActivateOptions();
            ConfigureRootUtilityLog(appender);
        }

        private static void ConfigureRootUtilityLog(log4net.Appender.IAppender appender) {
            // Loggers named "utils.<name>" are children of this one in the log4net hierarchy, so
            // with default additivity their events also reach this console appender.
            var utility = (Logger)LogManager.GetLogger(_utilityLoggerName).Logger;
            utility.AddAppender(appender);
            utility.Level = ((Hierarchy)utility.Hierarchy).LevelMap[DefaultLogLevel];
            utility.Repository.Configured = true;
        }

        public static bool IsEnabled { get; private set; }
        public static void Enabled(bool isEnabled) {
            // The threshold applies to the default repository as a whole, so turning it off
            // silences every logger created here regardless of its own level.
            LogManager.GetRepository().Threshold = isEnabled ? log4net.Core.Level.All : log4net.Core.Level.Off;
            IsEnabled = isEnabled;
        }

        public static ILog CreateLogger(String name) {
            return CreateLogger(name, DefaultLogLevel);
        }
        public static ILog CreateUtilityLogger(String name) {
            if(String.IsNullOrWhiteSpace(name))
                throw new ArgumentException("name is null or whitespace");
            return CreateLogger(_utilityLoggerName + "." + name);
        }
        public static ILog CreateUtilityLogger(String name, String level) {
            if(String.IsNullOrWhiteSpace(name))
                throw new ArgumentException("name is null or whitespace");
            return CreateLogger(_utilityLoggerName + "." + name, level);
        }
        /// <summary>
        /// The appender named "&lt;name&gt;Appender" marks a logger that is already set up. Only
        /// the first call sets the level and adds the file appender; later calls return the logger
        /// unchanged, even with a different level. For example CreateUtilityLogger("import") writes
        /// to "utils.import.log" at DefaultLogLevel.
        /// </summary>
        public static ILog CreateLogger(String name, String level) {
            var logger = LogManager.GetLogger(name);
            var hierarchyLogger = (Logger)logger.Logger;
            var appenderName = name + "Appender";
            var appender = hierarchyLogger.GetAppender(appenderName);
            if(appender == null) {
                // The level is looked up by name in the hierarchy's level map, such as "ALL" or
                // "DEBUG".
                hierarchyLogger.Level = ((Hierarchy)hierarchyLogger.Hierarchy).LevelMap[level];
                hierarchyLogger.Repository.Configured = true;
                appender = CreateAppender(appenderName, Path.Combine(LogsDirectory, name + ".log"));
                hierarchyLogger.AddAppender(appender);
            }
            return logger;
        }

        /// <summary>
        /// The monitor file uses a date-and-message layout with no level or GUID, and this logger's
        /// level is left as inherited.
        /// </summary>
        public static ILog CreateMonitorLogger() {
            var log = LogManager.GetLogger("action-monitor");
            ((Logger)log.Logger).AddAppender(CteateMonitorAppender());
            return log;
        }

        private static log4net.Appender.IAppender CteateMonitorAppender() {
            var roller = new RollingFileAppender();
            roller.Name = "action-monitorAppender";
            roller.File = Path.Combine(LogsDirectory, "action-monitor.log");
            roller.AppendToFile = true;
            roller.RollingStyle = RollingFileAppender.RollingMode.Date;
            roller.DatePattern = "yyyyMMdd";
            roller.Encoding = Encoding.UTF8;
            var layout = new PatternLayout("%date %message%newline");
            layout.ActivateOptions();
            roller.Layout = layout;
            roller.ActivateOptions();
            return roller;
        }

        /// <summary>
        /// Values set here feed the pattern's %property tokens, such as ClientIpAddress when client
        /// IP inclusion is allowed, and apply per thread.
        /// </summary>
        public static void SetThreadContextProperty(String key, String value) {
            log4net.ThreadContext.Properties[key] = value;
        }

        /// <summary>
        /// Returns at once when the setting is off, so an unsupported action only throws
        /// NotSupportedException while this logging is allowed. For Update with id 42 the line is
        /// "try update entity by id: [42]".
        /// </summary>
        public static void TryLogOperation<TId>(this ILog log, TId id, RepositoryAction action) {
            if(!Settings.Default.IsDeleteAndUpdateLoggingAllowed) {
                return;
            }
            string actionName;
            switch(action){
                case RepositoryAction.Delete:
                    actionName = "delete";
                    break;
                case RepositoryAction.Update:
                    actionName = "update";
                    break;
                case RepositoryAction.Save:
                    actionName = "save";
                    break;
                default:
                    throw new NotSupportedException();
            }
            log.InfoFormat("try {0} entity by id: [{1}]", actionName, id);
        }

        private static log4net.Appender.IAppender CreateAppender(String name, String fileName) {
            var roller = new RollingFileAppender();
            roller.Name = name;
            roller.File = fileName;
            roller.AppendToFile = true;
            // Rolls to a new file each day, keyed by the yyyyMMdd date pattern, and appends to an
            // existing file.
            roller.RollingStyle = RollingFileAppender.RollingMode.Date;
            roller.DatePattern = "yyyyMMdd";
            roller.Encoding = Encoding.UTF8;
            var layout = new PatternLayout(_pattern);
            layout.AddConverter("unique-identity", typeof(NewGuidPatternConverter));
            layout.ActivateOptions();
            roller.Layout = layout;
            roller.ActivateOptions();
            return roller;
        }
    }
}
