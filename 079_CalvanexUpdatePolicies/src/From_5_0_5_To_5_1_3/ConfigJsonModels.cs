using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Calvanex.UpdatePolicies.From_5_0_5_To_5_1_3 {
    /// <summary>
    /// The DataMember names bind each property to a hyphenated key in the supervisor JSON config.
    /// Renaming a property is harmless, but changing a Name stops existing files from being read.
    /// </summary>
    [DataContract]
    public class SupervisorConfigJsonModels
    {
        [DataMember(Name = "connection-string")]
        public string ConnectionString { get; set; }
        /// <summary>
        /// This delay applies after a node restart and is separate from the regular watch interval
        /// below. Both are in milliseconds.
        /// </summary>
        [DataMember(Name = "watch-interval-in-milliseconds-after-restart-node")]
        public int WatchIntervalInMillisecondsAfterRestartNode { get; set; }
        [DataMember(Name = "ping-max-timeout-in-milliseconds")]
        public int PingMaxTimeoutInMilliseconds { get; set; }
        [DataMember(Name = "watch-interval-in-milliseconds")]
        public int WatchIntervalInMilliseconds { get; set; }
        [DataMember(Name = "urls")]
        public string Urls { get; set; }
        [DataMember(Name = "use-external-db")]
        public bool UseExternalDb { get; set; }
        [DataMember(Name = "calvanex-exam-microservice")]
        public string CalvanexExamMicroservice { get; set; }
        [DataMember(Name = "calvanex-sink-microservice")]
        public string CalvanexSinkMicroservice { get; set; }
        /// <summary>
        /// This is the number of retries when checking that PostgreSQL has started. If the key is
        /// absent it deserializes to 0.
        /// </summary>
        [DataMember(Name = "check-that-postgres-is-started-retry")]
        public int CheckThatPostgresIsStartedRetry { get; set; }
    }

    /// <summary>
    /// Вспомогательный класс для получения ConnectionStrings из файла конфигурации appsettings.json,
    /// используемый для создания и обновления микросервисов
    /// </summary>
    public class MicroservicesAppSettingsJsonModel
    {
        public Logging Logging { get; set; }
        public string AllowedHosts { get; set; }
        public string URLS { get; set; }
        public ConnectionStrings ConnectionStrings { get; set; }
    }

    /// <summary>
    /// Вспомогательный класс для получения ConnectionStrings из файла конфигурации appsettings.json,
    /// используемый для создания и обновления микросервисов
    /// </summary>

    public class ConnectionStrings
    {
        public string DefaultConnection { get; set; }
        public string CalvanexConnection { get; set; }
    }

    /// <summary>
    /// Вспомогательный класс последования для получения данных из файла конфигурации appsettings.json,
    /// используемый для создания и обновления микросервисов
    /// </summary>
    public class Logging
    {
        public LogLevel LogLevel { get; set; }
    }


    /// <summary>
    /// Вспомогательный класс последования для получения данных из файла конфигурации appsettings.json,
    /// используемый для создания и обновления микросервисов
    /// </summary>
    public class LogLevel
    {
        public string Default { get; set; }
    }
}
