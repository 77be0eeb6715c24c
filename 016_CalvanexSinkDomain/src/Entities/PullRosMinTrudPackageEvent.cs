using System;
using Newtonsoft.Json;

namespace Calvanex.Sink.Domain.Entities
{
    /// <summary>
    /// Asks the registry for the records of one protocol; the reply is saved to the file at Path.
    /// </summary>
    public class PullRosMinTrudPackageEvent
    {
        public Guid AsyncOperationId { get; set; }

        public Guid NodeId { get; set; }

        public int TimeoutInSeconds { get; set; }

        public string Url { get; set; }

        [JsonProperty("Path")]
        public string FilePath { get; set; }

        public string EncryptedApiKey { get; set; }

        public string ProtocolNumber { get; set; }
    }
}
