/*
 * Answers a ping request: a message of exactly "Ping" gets a "Pong" reply stamped with the
 * server's local time, and any other message is logged and rejected with an ArgumentException.
 * Each request is logged with the caller's IP address through one static logger shared by the
 * type.
 */
using Calvanex.Service.Contract.PingService;
using ServiceStack.ServiceInterface;
using ILog = log4net.ILog;

namespace Calvanex.Service.Implementation
{
    public class PingService : ServiceStack.ServiceInterface.Service, IPingService
    {
        private static readonly ILog _log = JALNOTIX.Core.Logging.Log.CreateLogger("api");

        private static ILog Log
        {
            get { return _log; }
        }

        public PingResponse Post(PingRequest request)
        {
            Log.InfoFormat("Processing PingRequest from {0} with the following message: {1}", RequestContext.IpAddress, request.PingMessage);
            PingResponse response = null;
            // The comparison is exact and case-sensitive, so "ping" or " Ping" is rejected, and a
            // null message also ends in the ArgumentException branch.
            if ("Ping" == request.PingMessage)
            {
                response = new PingResponse
                    {
                        PingReply = "Pong",
                        ReplyTime = System.DateTime.Now
                    };
                Log.InfoFormat("Successfully processed PingRequest from {0}", RequestContext.IpAddress);
            }
            else
            {
                Log.InfoFormat("Error during processing request - invalid message");
                throw new System.ArgumentException("Wrong request message");
            }
            return response;
        }
    }
}
