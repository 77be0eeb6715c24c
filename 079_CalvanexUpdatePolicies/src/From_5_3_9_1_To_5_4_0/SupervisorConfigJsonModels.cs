/*
 * Shape of the supervisor JSON for the 5.4.0 step. It is the type argument given to
 * ChangeSupervisorConfig in that step's Policy, whose lambda edits two of its properties.
 */
using System.Runtime.Serialization;

namespace Calvanex.UpdatePolicies.From_5_3_9_1_To_5_4_0
{
    [DataContract]
    public class SupervisorConfigJsonModels
    {
        /// <summary>
        /// The DataMember names, not the property names, tie each property to its hyphenated JSON
        /// key.
        /// </summary>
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

        /// <summary>
        /// Policy fills this with a relative path and port 9048, joined by '|', when it is null or
        /// empty.
        /// </summary>
        [DataMember(Name = "calvanex-sub-microservice")]
        public string CalvanexSubMicroservice { get; set; }

        /// <summary>
        /// Policy sets this to 100 on every run.
        /// </summary>
        [DataMember(Name = "check-that-postgres-is-started-retry")]
        public int CheckThatPostgresIsStartedRetry { get; set; }
    }
}
