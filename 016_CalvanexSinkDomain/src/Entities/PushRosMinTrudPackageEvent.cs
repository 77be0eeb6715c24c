using System;
using Newtonsoft.Json;

namespace Calvanex.Sink.Domain.Entities
{
    /// <summary>
    /// A registry package (an XML file on this machine) to send to the registry. The web program
    /// writes the file's path under the name "Path".
    /// </summary>
    public class PushRosMinTrudPackageEvent
    {
        public Guid AsyncOperationId { get; set; }

        public string NodeName { get; set; }

        public int TimeoutInSeconds { get; set; }

        public string Url { get; set; }

        [JsonProperty("Path")]
        public string FilePath { get; set; }

        public string EncryptedApiKey { get; set; }
    }
}
