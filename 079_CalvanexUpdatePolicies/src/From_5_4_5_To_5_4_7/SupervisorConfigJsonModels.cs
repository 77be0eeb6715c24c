using System.Runtime.Serialization;

namespace Calvanex.UpdatePolicies.From_5_4_5_To_5_4_7
{
    /// <summary>
    /// Separate copy for this step. It adds only the calvanex-stat-microservice entry to the 5.4.0
    /// shape.
    /// </summary>
    [DataContract]
    public class SupervisorConfigJsonModels
    {
        [DataMember(Name = "connection-string")]
        public string ConnectionString { get; set; }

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

        [DataMember(Name = "calvanex-auth-microservice")]
        public string CalvanexAuthMicroservice { get; set; }

        [DataMember(Name = "calvanex-sub-microservice")]
        public string CalvanexSubMicroservice { get; set; }

        /// <summary>
        /// The value has the form "relative path|port". The policy fills it with
        /// microservices/Calvanex.Stat/Calvanex.Stat|9049 when it is blank.
        /// </summary>
        [DataMember(Name = "calvanex-stat-microservice")]
        public string CalvanexStatMicroservice { get; set; }

        [DataMember(Name = "check-that-postgres-is-started-retry")]
        public int CheckThatPostgresIsStartedRetry { get; set; }
    }
}
