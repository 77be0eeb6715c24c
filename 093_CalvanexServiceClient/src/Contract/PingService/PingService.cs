using System;

namespace Calvanex.Service.Contract.PingService
{
    /// <summary>
    /// POST api/ping: answers "Pong" to the message "Ping" (061 PingService, 093 PingServiceClient).
    /// </summary>
    public interface IPingService
    {
        PingResponse Post(PingRequest request);
    }

    public class PingRequest
    {
        public string PingMessage { get; set; }
    }

    public class PingResponse
    {
        public string PingReply { get; set; }

        public DateTime ReplyTime { get; set; }
    }
}
